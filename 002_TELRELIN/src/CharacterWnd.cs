/*
 * Shows one hero's details (stats, skills, god powers, equipment, runes, fruits and story) in an
 * NGUI window and sends the player's change requests to the game server. ObjShow(true) runs Init
 * on the first show only, which loads the child selection windows and wires the button handlers.
 * It then resets the panel layout through UpdateData and clears one bit of the player flag through
 * UpdateFlag. SetData fills every widget from a DB_HERO_DATA and keeps it in m_TargetHeroDBData,
 * which the click handlers later read to build packets. The Open* methods chain tweens so that the
 * current panel slides out, OpenTab slides the next one in, and End unlocks input. Server actions
 * go through Tip confirmation dialogs and then ShowLoadingAndSendProtocol or
 * NetworkTask.PostPacket.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using TELRELIN.Data;

public class CharacterWnd : MonoBehaviour
{    
    /// <summary>
    /// Rarity stars. SetData indexes entries 0 to 5, so the list needs at least six sprites.
    /// </summary>
    public List<UISprite> m_Star = new List<UISprite>();
    public UILabel m_SellGold;

    /// <summary>
    /// Identifies which panel is current. m_Type holds one of these values, and every Open* method
    /// and OpenTab switch on it.
    /// </summary>
    public enum WndType : byte
    {
        STATUE,
        EQUIP,
        SKILL,
        GODPOWER,
        GODDATA,
        FRUIT
    }
     
    /// <summary>
    /// Current panel. UpdateData sets it to STATUE, and each Open* method overwrites it only after
    /// starting the close of the previous panel, so OpenTab reads the new target when that close
    /// finishes.
    /// </summary>
    private WndType m_Type;

    /// <summary>
    /// Item picked in the equip window. OnClickChangeEquip sets it, UnloadEquip, EndUnloadEquip and
    /// SendChangeEquip read it, and each OpenEquipWnd_* handler clears it first.
    /// </summary>
    private DB_ITEM_DATA m_itemDBDataForEquip;

    /// <summary>
    /// Makes Init run once. SetBtn adds the slot handlers with +=, so a second run would attach
    /// each handler again and load duplicate child windows.
    /// </summary>
    private bool m_bInit;

    /// <summary>
    /// Remembered visibility, used only by the parameterless ObjShow toggle.
    /// </summary>
    private bool m_bShow;

    /// <summary>
    /// Number of attack animation passes still to play. ShowAtk sets it and BeAtk counts it down.
    /// </summary>
    private int nAtkTimes;

    public delegate void Send(long UID);

    /// <summary>
    /// Loads the equip window prefab, parents it under this window at z -225 and leaves it hidden
    /// until an equip slot is clicked. The loaded component replaces whatever m_EquipWnd held
    /// before.
    /// </summary>
    void InstantiateEquipWnd()
    {
        m_EquipWnd = GData.dataLoadManager.LoadObject("EquipWnd", "OOMGUI/EquipWnd/").GetComponent<EquipWnd>();
        m_EquipWnd.transform.parent = (this.transform);
        m_EquipWnd.transform.localPosition = new Vector3(0f, 0f, -225f);
        m_EquipWnd.ObjShow(false);
    }

    /// <summary>
    /// Same pattern for the rune picker. The rune slot handlers later show it and hand it the
    /// callback for their own slot.
    /// </summary>
    void InstantiateSelectRuneWnd()
    {
        m_SelectRuneWnd = GData.dataLoadManager.LoadObject("SelectRuneWnd", "OOMGUI/GodDoorWnd/").GetComponent<SelectRuneWnd>();
        m_SelectRuneWnd.transform.parent = (this.transform);
        m_SelectRuneWnd.transform.localPosition = new Vector3(0f, 0f, -225f);
        m_SelectRuneWnd.ObjShow(false);
    }

    /// <summary>
    /// Loads the item picker at z -500, hidden. It registers SelectFruit as the callback that runs
    /// when the player picks an item in it.
    /// </summary>
    void InstantiateSelectFruitWnd()
    {
        m_SelectItemWnd = GData.dataLoadManager.LoadObject("SelectItemWnd", "OOMGUI/EquipWnd/").GetComponent<SelectItemWnd>();
        m_SelectItemWnd.transform.parent = (this.transform);
        m_SelectItemWnd.transform.localPosition = new Vector3(0f, 0f, -500f);
        m_SelectItemWnd.m_SelectItem = new ItemObj.SelectItemAction(SelectFruit);
        m_SelectItemWnd.ObjShow(false);
    }

    /// <summary>
    /// Copies the body sprite name every frame, so the shadow follows each frame the body's
    /// UISpriteAnimation switches to, whether that is the wait loop or an attack.
    /// </summary>
    void Update()
    {
        m_HeroBodyShadow.spriteName = m_HeroBody.spriteName;
    }

    /// <summary>
    /// Flips visibility, based on m_bShow rather than on the GameObject's active state.
    /// </summary>
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    /// <summary>
    /// The show order matters: the object is activated, Init makes sure child windows and handlers
    /// exist, UpdateData snaps the panels back to the status layout, and UpdateFlag runs. SetData
    /// is not called here, so the labels keep whatever the last SetData wrote. Hiding only
    /// deactivates the object and leaves all other state as it was.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
            UpdateFlag();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
        return;
    }

    public List<UILabel> m_GodPowerName = new List<UILabel>();

    public List<UILabel> m_GodPowerComment = new List<UILabel>();

    /// <summary>
    /// The six equip and rune slots and the two skill areas use +=, which is why Init guards this
    /// method. The fruit slots, fruit plate and sell button use =, so those handlers replace any
    /// earlier one. The fruit slots' onPress is later swapped by OpenRemoveAttrib and
    /// CloseRemoveAttrib. This method reads m_FruitObjList[0..2], so that list needs three entries.
    /// </summary>
    private void SetBtn()
    {
        UIEventListener.Get(m_Equip_Weapon).onClick += OpenEquipWnd_Weapon;
        UIEventListener.Get(m_Equip_Def).onClick += OpenEquipWnd_Def;
        UIEventListener.Get(m_Equip_Hp).onClick += OpenEquipWnd_Hp;
        UIEventListener.Get(m_Equip_Rune1).onClick += OpenRuneWnd1;
        UIEventListener.Get(m_Equip_Rune2).onClick += OpenRuneWnd2;
        UIEventListener.Get(m_Equip_Rune3).onClick += OpenRuneWnd3;
        UIEventListener.Get(m_AtkSkill).onPress += SetATKCommentTip;
        UIEventListener.Get(m_Skill).onPress += SetSkillCommentTip;
        UIEventListener.Get(m_ShowAtkUse).onClick += ShowAtk;
        UIEventListener.Get(m_SaveFruitBtn).onClick += SaveFruitBtn;
        UIEventListener.Get(m_FruitObjList[0]).onPress = OpenFruitTip1;
        UIEventListener.Get(m_FruitObjList[1]).onPress = OpenFruitTip2;
        UIEventListener.Get(m_FruitObjList[2]).onPress = OpenFruitTip3;
        UIEventListener.Get(m_FruitPlate).onClick = OpenSelectFruit;
        UIEventListener.Get(m_SellHeroBtn).onClick = SellHeroBtn;
    }

    /// <summary>
    /// Runs once per window instance. It builds the child windows, wires the handlers and caches
    /// the slot sprites. m_Equip and m_Rune are filled in slot order 0, 1, 2, the same order
    /// SetData reads from the '-'-separated UID strings. The fruit tips and remove buttons start
    /// hidden and no fruit is selected.
    /// </summary>
    private void Init()
    {
        if (m_bInit == true)
        {
            return;
        }
        InstantiateEquipWnd();
        InstantiateSelectRuneWnd();
        InstantiateSelectFruitWnd();
        SetBtn();
        m_Equip[0] = m_Equip_Weapon.GetComponent<UISprite>();
        m_Equip[1] = m_Equip_Def.GetComponent<UISprite>();
        m_Equip[2] = m_Equip_Hp.GetComponent<UISprite>();
        m_Rune[0] = m_Equip_Rune1.GetComponent<UISprite>();
        m_Rune[1] = m_Equip_Rune2.GetComponent<UISprite>();
        m_Rune[2] = m_Equip_Rune3.GetComponent<UISprite>();
        m_lSelectFruitID = 0;
        m_Fruit1Tip.SetActive(false);
        m_Fruit2Tip.SetActive(false);
        m_Fruit3Tip.SetActive(false);
        m_Fruit1RemoveBtn.SetActive(false);
        m_Fruit2RemoveBtn.SetActive(false);
        m_Fruit3RemoveBtn.SetActive(false);
        // In the two JP version types, several backgrounds and buttons swap to sprites from other
        // atlases, and the return button gets its own position and size.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -20);
            m_ReturnBtn.transform.localScale = new Vector3(90,60, 1);
            m_BreakHeroBtn.GetComponentInChildren<UISprite>().SetIconEx("BreakHeroBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_Statue.GetComponentInChildren<UISprite>().SetIconEx("CharacterStatus", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_SkillGameObj.GetComponentInChildren<UISprite>().SetIconEx("SkillArea", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_RightFruitTip.GetComponentInChildren<UISprite>().SetIconEx("SelectFruitTip", "atlas3jp_ui", "OOMDATA/ALLINONE");
            m_EquipRuneBg.GetComponent<UISprite>().SetIconEx("RuneBg", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_GodPowerBg.GetComponent<UISprite>().SetIconEx("GodPowerStatus", "atlas1jp_ui", "OOMDATA/ALLINONE");
        }
        m_bInit = true;
        return;
    }

    /// <summary>
    /// Returns the layout to its starting state without animating: the status panel and left area
    /// are marked open, and the other panels are marked closed. Judging by these assignments,
    /// m_from is each tween's shown position and m_to its hidden one. The open flags must match
    /// these positions, because the *Control methods pick the tween direction from the flags.
    /// </summary>
    private void UpdateData()
    {
        m_SkillTip.SetActive(false);
        m_bEquipOpen = false;
        m_bSkillOpen = false;
        m_bGodPowerOpen = false;
        m_bGodDataOpen = false;
        m_bLeftAreaOpen = true;
        m_bStatueOpen = true;
        m_bFruitOpen = false;
        // Placing the tweens directly at their end points keeps them in line with the flags above,
        // even if the window was hidden mid-transition.
        m_TweenStatue.transform.localPosition = m_TweenStatue.m_from;
        m_TweenEquip.transform.localPosition = m_TweenEquip.m_to;
        m_TweenSkill.transform.localPosition = m_TweenSkill.m_to;
        m_TweenGodPower.transform.localPosition = m_TweenGodPower.m_to;
        m_TweenLeftArea.transform.localPosition = m_TweenLeftArea.m_from;
        m_TweenFruit.transform.localPosition = m_TweenFruit.m_to;
        m_Type = WndType.STATUE;
        // The blocker from an unfinished switch is cleared as well, so input is not left locked.
        m_BlackBtn.SetActive(false);
    }

    /// <summary>
    /// Goes back to hero selection through the main screen singleton.
    /// </summary>
    private void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
        return;
    }

    /// <summary>
    /// Switches to the status panel. If the current panel is open, this shows m_BlackBtn, sets the
    /// current tween's m_functionName to "OpenTab" and starts closing it. It then points the status
    /// tween at "End" and records STATUE. If the current panel's flag is false, it returns without
    /// changing m_Type, so a click during a transition is ignored. Trace from EQUIP: equip closes,
    /// m_Type becomes STATUE, OpenTab then opens status (and the left area if it was hidden), and
    /// End hides the blocker.
    /// </summary>
    private void OpenStatue()
    {
        switch (m_Type)
        {
            case WndType.STATUE:
                {
                    return;
                }
            case WndType.EQUIP:
                {
                    if (m_bEquipOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenEquip.m_functionName = "OpenTab";
                    EquipControl();
                    break;
                }
            case WndType.GODPOWER:
                {
                    if (m_bGodPowerOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenGodPower.m_functionName = "OpenTab";
                    GodPowerControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bSkillOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenSkill.m_functionName = "OpenTab";
                    SkillControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    if (m_bGodDataOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_HeroStoryPos.m_functionName = "OpenTab";
                    GodDataControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bFruitOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenFruit.m_functionName = "OpenTab";
                    FruitControl();
                    break;
                }
        }
        m_TweenStatue.m_functionName = "End";
        m_Type = WndType.STATUE;
        return;
    }

    /// <summary>
    /// Same chain as OpenStatue, with the equip panel as target. The case for the panel that is
    /// already current returns without doing anything.
    /// </summary>
    private void OpenEquip()
    {
        switch (m_Type)
        {
            case WndType.EQUIP:
                {
                    return;
                }
            case WndType.GODPOWER:
                {
                    if (m_bGodPowerOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenGodPower.m_functionName = "OpenTab";
                    GodPowerControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bSkillOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenSkill.m_functionName = "OpenTab";
                    SkillControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bStatueOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenStatue.m_functionName = "OpenTab";
                    StatueControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    if (m_bGodDataOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_HeroStoryPos.m_functionName = "OpenTab";
                    GodDataControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bFruitOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenFruit.m_functionName = "OpenTab";
                    FruitControl();
                    break;
                }
        }
        m_TweenEquip.m_functionName = "End";
        m_Type = WndType.EQUIP;
        return;
    }

    /// <summary>
    /// Same chain, targeting the skill panel.
    /// </summary>
    private void OpenSkill()
    {
        switch (m_Type)
        {
            case WndType.SKILL:
                {
                    return;
                }
            case WndType.EQUIP:
                {
                    if (m_bEquipOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenEquip.m_functionName = "OpenTab";
                    EquipControl();
                    break;
                }
            case WndType.GODPOWER:
                {
                    if (m_bGodPowerOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenGodPower.m_functionName = "OpenTab";
                    GodPowerControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bStatueOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenStatue.m_functionName = "OpenTab";
                    StatueControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    if (m_bGodDataOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_HeroStoryPos.m_functionName = "OpenTab";
                    GodDataControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bFruitOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenFruit.m_functionName = "OpenTab";
                    FruitControl();
                    break;
                }
        }
        m_TweenSkill.m_functionName = "End";
        m_Type = WndType.SKILL;
        return;
    }

    /// <summary>
    /// Same chain, targeting the god power panel.
    /// </summary>
    private void OpenGodPower()
    {
        switch (m_Type)
        {
            case WndType.GODPOWER:
                {
                    return;
                }
            case WndType.EQUIP:
                {
                    if (m_bEquipOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenEquip.m_functionName = "OpenTab";
                    EquipControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bSkillOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenSkill.m_functionName = "OpenTab";
                    SkillControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bStatueOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenStatue.m_functionName = "OpenTab";
                    StatueControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    if (m_bGodDataOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_HeroStoryPos.m_functionName = "OpenTab";
                    GodDataControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bFruitOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenFruit.m_functionName = "OpenTab";
                    FruitControl();
                    break;
                }
        }
        m_TweenGodPower.m_functionName = "End";
        m_Type = WndType.GODPOWER;
        return;
    }

    /// <summary>
    /// Same chain, targeting the story panel. Each branch also toggles the left area while the old
    /// panel closes. OpenTab leaves the left area alone for GODDATA, so the area stays hidden while
    /// the story is shown.
    /// </summary>
    private void OpenGodData()
    {
        switch (m_Type)
        {
            case WndType.GODDATA:
                {
                    return;
                }
            case WndType.EQUIP:
                {
                    if (m_bEquipOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenEquip.m_functionName = "OpenTab";
                    EquipControl();
                    // The left area was marked open here (OpenTab reopens it before any other
                    // panel is shown), so this toggle plays its hide movement.
                    GodLeftAreaControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bSkillOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenSkill.m_functionName = "OpenTab";
                    SkillControl();
                    GodLeftAreaControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bStatueOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenStatue.m_functionName = "OpenTab";
                    StatueControl();
                    GodLeftAreaControl();
                    break;
                }
            case WndType.GODPOWER:
                {
                    if (m_bGodPowerOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenGodPower.m_functionName = "OpenTab";
                    GodPowerControl();
                    GodLeftAreaControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bFruitOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenFruit.m_functionName = "OpenTab";
                    FruitControl();
                    GodLeftAreaControl();
                    break;
                }
        }
        m_HeroStoryPos.m_functionName = "End";
        m_Type = WndType.GODDATA;
        return;
    }

    /// <summary>
    /// Same chain, targeting the fruit panel.
    /// </summary>
    private void OpenFruit()
    {
        switch (m_Type)
        {
            case WndType.FRUIT:
                {
                    return;
                }
            case WndType.EQUIP:
                {
                    if (m_bEquipOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenEquip.m_functionName = "OpenTab";
                    EquipControl();
                    break;
                }
            case WndType.GODPOWER:
                {
                    if (m_bGodPowerOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenGodPower.m_functionName = "OpenTab";
                    GodPowerControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bSkillOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenSkill.m_functionName = "OpenTab";
                    SkillControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bStatueOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_TweenStatue.m_functionName = "OpenTab";
                    StatueControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    if (m_bGodDataOpen == false)
                    {
                        return;
                    }
                    m_BlackBtn.SetActive(true);
                    m_HeroStoryPos.m_functionName = "OpenTab";
                    GodDataControl();
                    break;
                }
        }
        m_TweenFruit.m_functionName = "End";
        m_Type = WndType.FRUIT;
        return;
    }

    /// <summary>
    /// Runs when the previous panel's closing tween ends, through the "OpenTab" name set in the
    /// Open* methods, and opens the panel named by m_Type. For every panel but GODDATA, it first
    /// brings the left area back if a story visit hid it. For example, after GODDATA to EQUIP,
    /// m_bLeftAreaOpen is false, so the area slides in together with the equip panel.
    /// </summary>
    private void OpenTab()
    {
        switch (m_Type)
        {
            case WndType.EQUIP:
                {
                    if (m_bLeftAreaOpen == false)
                    {
                        GodLeftAreaControl();
                    }
                    EquipControl();
                    break;
                }
            case WndType.SKILL:
                {
                    if (m_bLeftAreaOpen == false)
                    {
                        GodLeftAreaControl();
                    }
                    SkillControl();
                    break;
                }
            case WndType.STATUE:
                {
                    if (m_bLeftAreaOpen == false)
                    {
                        GodLeftAreaControl();
                    }
                    StatueControl();
                    break;
                }
            case WndType.GODPOWER:
                {
                    if (m_bLeftAreaOpen == false)
                    {
                        GodLeftAreaControl();
                    }
                    GodPowerControl();
                    break;
                }
            case WndType.GODDATA:
                {
                    GodDataControl();
                    break;
                }
            case WndType.FRUIT:
                {
                    if (m_bLeftAreaOpen == false)
                    {
                        GodLeftAreaControl();
                    }
                    FruitControl();
                    break;
                }
        }
        return;
    }

    /// <summary>
    /// Passes the current open flag, so an open panel plays its hiding movement and a closed one
    /// its showing movement, then flips the flag. The flag therefore changes when the tween starts,
    /// not when it ends. The *Control methods below all follow the same rule for their own tween.
    /// </summary>
    private void StatueControl()
    {
        m_TweenStatue.Play(m_bStatueOpen);
        m_bStatueOpen = !m_bStatueOpen;
        return;
    }

    private void EquipControl()
    {
        m_TweenEquip.Play(m_bEquipOpen);
        m_bEquipOpen = !m_bEquipOpen;
        return;
    }

    private void SkillControl()
    {
        m_TweenSkill.Play(m_bSkillOpen);
        m_bSkillOpen = !m_bSkillOpen;
        return;
    }

    private void GodPowerControl()
    {
        m_TweenGodPower.Play(m_bGodPowerOpen);
        m_bGodPowerOpen = !m_bGodPowerOpen;
        return;
    }

    private void GodLeftAreaControl()
    {
        m_TweenLeftArea.Play(m_bLeftAreaOpen);
        m_bLeftAreaOpen = !m_bLeftAreaOpen;
        return;
    }

    /// <summary>
    /// Also points the story tween's m_target at this object, so its finish method ("OpenTab" or
    /// "End") is looked up on this window.
    /// </summary>
    private void GodDataControl()
    {
        m_HeroStoryPos.m_target = this.gameObject;
        m_HeroStoryPos.Play(m_bGodDataOpen);
        m_bGodDataOpen = !m_bGodDataOpen;
        return;
    }

    private void FruitControl()
    {
        m_TweenFruit.Play(m_bFruitOpen);
        m_bFruitOpen = !m_bFruitOpen;
        return;
    }

    /// <summary>
    /// Fills the whole window for one hero. The hero is stored first, so the click handlers use it
    /// even if a later check returns early. An early return leaves the remaining widgets showing
    /// the previous hero. The order is god powers, face, skills, stats, story, body art, then
    /// equipment, runes and fruit slots, and last the right fruit plate.
    /// </summary>
    public void SetData(DB_HERO_DATA HeroDBData)
    {
        m_TargetHeroDBData = HeroDBData;

        //set line 1
        HeroStatus pHeroStatus = new HeroStatus();
        // Totals are computed by HeroStatus from the DB row plus the player's item, stage and rune
        // tables. If that fails, nothing on screen changes.
        if (pHeroStatus.initByDbData(HeroDBData, null, GData.PlayerParams.m_ItemDatas, GData.PlayerParams.m_StageDatas, GData.PlayerParams.m_RuneDatas) == false)
        {
            return;
        }
        // Static hero table entry, keyed by the same uID. It supplies names, art, rank and the
        // base values.
        _HERODATA_ pHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(HeroDBData.uID);
        if (pHeroData == null)
        {
            return;
        }
        // There are always six god power rows. Rows past the hero's list are blanked; for example,
        // with four powers, rows 4 and 5 get empty text. Filled rows use the unlock or lock colour
        // according to m_bEnable.
        for (int i=0; i<6; i=i+1)
        {
            if (i > pHeroStatus.m_GodPowerList.Count-1)
            {
                m_GodPowerName[i].text = string.Empty;
                m_GodPowerComment[i].text = string.Empty;
            }
            else
            {
                m_GodPowerName[i].text = pHeroStatus.m_GodPowerList[i].m_pName;
                m_GodPowerComment[i].text = pHeroStatus.m_GodPowerList[i].m_pComment;

                if(pHeroStatus.m_GodPowerList[i].m_bEnable)
                {
                    m_GodPowerName[i].color = GodPowerUnLockColor;
                }
                else
                {
                    m_GodPowerName[i].color = GodPowerLockColor;
                }
            }
        }
        // The face uses the show sprite name plus an "s" suffix.
        m_Face.SetIconEx(pHeroData.pHeroShowSprite + "s", pHeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
        // Without a normal attack, the method stops here, after the god powers and face, and
        // leaves the remaining widgets unchanged.
        if (pHeroStatus.m_NormalAtk == null)
        {
            return;
        }
        // A missing skill or special skill shows a fixed text from the string table with an empty
        // comment.
        if (pHeroStatus.m_Skill == null)
        {
            m_SkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1501).pString;
            m_SkillComment.text = string.Empty;
        }
        else
        {
            m_SkillName.text = pHeroStatus.m_Skill.pName;
            m_SkillComment.text = pHeroStatus.m_Skill.pEasyComment;
        }
        if (pHeroStatus.m_SpecialSkill == null)
        {
            m_SpecialSkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1502).pString;
            m_SpecialSkillComment.text = string.Empty;
        }
        else
        {
            m_SpecialSkillName.text = pHeroStatus.m_SpecialSkill.pName;
            m_SpecialSkillComment.text = pHeroStatus.m_SpecialSkill.pEasyComment;
        }
        // Sprite names are built by joining text and numbers; for example, cArmyType 2 gives
        // "ArmyType2" and cRank 3 gives "3RankBox".
        m_ArmyType.spriteName = "ArmyType" + pHeroData.cArmyType;
        m_RankBox.spriteName = pHeroData.cRank + "RankBox";
        m_ForceType.spriteName = "Force" + pHeroData.cCamp;
        int Rarity = pHeroData.cRarity;
        // Shows the first Rarity stars out of six. For example, rarity 3 shows stars 0 to 2 and
        // hides 3 to 5; any value of 6 or more shows all six.
        for (int i=0; i<6; i=i+1)
        {
            if (i < Rarity)
            {
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                m_Star[i].gameObject.SetActive(false);
            }
        }
        m_HeroName.text = pHeroData.pName;
        m_HeroLv.text = "LV." + HeroDBData.uLv;
        m_AtkName.text = pHeroStatus.m_NormalAtk.pName;
        m_AtkComment.text = pHeroStatus.m_NormalAtk.pEasyComment;
        m_BattleTimes.text = pHeroData.uAmount.ToString();
        // Each stat shows base plus bonus from HeroStatus. Attack speed is scaled by 100, so 1.25
        // shows as "125". Faith adds the bonus to the static table value instead of a HeroStatus
        // base.
        m_ColdDownTime.text = (pHeroStatus.m_nColdDownTime_Base + pHeroStatus.m_nColdDownTime_Add).ToString();
        m_Faith.text = (pHeroData.uFaithPoint + pHeroStatus.m_nFaithPoint_Add).ToString();
        m_ATK.text = (pHeroStatus.m_uAtk_Base+pHeroStatus.m_uAtk_Add).ToString();
        m_DEF.text = (pHeroStatus.m_uDef_Base + pHeroStatus.m_uDef_Add).ToString();
        m_HP.text = (pHeroStatus.m_uHp_Base + pHeroStatus.m_uHp_Add).ToString();
        m_ATKSpeed.text = ((pHeroStatus.m_fAtkSpeed_Base + pHeroStatus.m_fAtkSpeed_Add) * 100).ToString();
        m_Speed.text = (pHeroStatus.m_uMoveSpeed_Base + pHeroStatus.m_uMoveSpeed_Add).ToString();
        m_SellGold.text = pHeroData.uSellGold.ToString();

        // A hero with no story text gets the story window hidden and the god data button
        // destroyed. Otherwise the story window is reset to x 1150 and filled.
        if (pHeroData.pComment == string.Empty)
        {
            m_HeroStoryWnd.gameObject.SetActive(false);
            Destroy(m_GodDataBtn);
        }
        else
        {
            m_HeroStoryWnd.gameObject.SetActive(true); 
            m_HeroStoryWnd.transform.localPosition = new Vector3(1150, 0, 0);
            m_HeroStoryWnd.SetData(pHeroData);
        }
        // Scrolls the button list back to its start for the new hero.
        m_BtnListDrag.ResetPosition(true);

        // Body and shadow start on the first wait frame ("w01"). The animation prefix "w0" makes
        // UISpriteAnimation cycle the wait frames; ShowAtk later switches it to the attack prefix.
        // The body's parent is scaled by the hero's size factor.
        m_HeroBody.SetIconEx(pHeroData.pHeroPicSprite + "w01", pHeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
        m_HeroBodyShadow.SetIconEx(pHeroData.pHeroPicSprite + "w01", pHeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
        m_HeroBody.GetComponent<UISpriteAnimation>().namePrefix = pHeroData.pHeroPicSprite + "w0";
        m_HeroBody.transform.parent.localScale = new Vector3(pHeroData.fSize, pHeroData.fSize, 1);

        // Equipment, runes and fruits are stored as three '-'-separated UIDs, where position i is
        // slot i. For example, "120-0-455" means slot 0 holds 120, slot 1 is empty and slot 2
        // holds 455. Fewer than three parts, or a part that is not a number, makes the loop below
        // throw.
        string[] eqA = HeroDBData.pEquips.Split('-');
        string[] ruA = HeroDBData.pRunes.Split('-');
        string[] frA = HeroDBData.pFruit.Split('-');

        for (int i = 0; i < 3; i = i + 1)
        {
            // A UID of 0 marks an empty slot. An equip must be found in both the equip and item
            // tables and have static item data to get an icon. Any failed step clears the sprite
            // name instead.
            long eqUID = long.Parse(eqA[i]);
            long ruUID = long.Parse(ruA[i]);
            long frUID = long.Parse(frA[i]);
            DB_ITEM_DATA eQDB = null;
            DB_RUNE_DATA ruDB = null;
            DB_ITEM_DATA frDB = null;

            //Equips
            if (eqUID != 0)
            {
                if (GData.PlayerParams.m_EquipDatas.ContainsKey(eqUID))
                {
                    if (GData.PlayerParams.m_ItemDatas.TryGetValue(eqUID, out eQDB))
                    {
                        if (eQDB != null)
                        {
                            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(eQDB.uItemID);
                            if (ItemData != null)
                            {
                                m_Equip[i].SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
                            }
                            else
                            {
                                m_Equip[i].spriteName = string.Empty;
                            }
                        }
                        else
                        {
                            m_Equip[i].spriteName = string.Empty;
                        }
                    }
                    else
                    {
                        m_Equip[i].spriteName = string.Empty;
                    }
                }
                else
                {
                    m_Equip[i].spriteName = string.Empty;
                }
            }
            else
            {
                m_Equip[i].spriteName = string.Empty;
            }

            //Runes
            if (ruUID != 0)
            {
                // Runes need only the rune table and static rune data. As with equips, any miss
                // clears the icon.
                if (GData.PlayerParams.m_RuneDatas.TryGetValue(ruUID, out ruDB))
                {
                    if (ruDB != null)
                    {
                        _RUNE_ RuData = _GAMEDATA_<uint, _RUNE_>.GetData(ruDB.uRuneID);
                        if (RuData != null)
                        {
                            m_Rune[i].SetIconEx(RuData.pIconID, "itemicon", "OOMDATA/ICON/");
                        }
                        else
                        {
                            m_Rune[i].spriteName = string.Empty;
                        }
                    }
                    else
                    {
                        m_Rune[i].spriteName = string.Empty;
                    }
                }
                else
                {
                    m_Rune[i].spriteName = string.Empty;
                }
            }
            else
            {
                m_Rune[i].spriteName = string.Empty;
            }

            //Fruit
            if (frUID != 0)
            {
                // Fruit slots are hidden entirely when empty or unresolved, not just blanked.
                // Hidden slots take no clicks, so the remove and tip handlers only fire for shown
                // fruits.
                if (GData.PlayerParams.m_ItemDatas.TryGetValue(frUID, out frDB))
                {
                    if (frDB != null)
                    {
                        _ITEMOOM_ ItemData = null;
                        ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(frDB.uItemID);
                        if (ItemData != null)
                        {
                            // Builds the slot's effect text from the first three effect values and
                            // skips zeros. Each kept value becomes a string-table label, the value
                            // and a space. For example, {5, 0, 3} gives label(5313) "5 " followed
                            // by label(5314) "3 ".
                            uint[] FruitEffectLists = ItemData.GetFruitEffect();
                            m_FruitIconList[i].SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
                            string CommenLists = string.Empty;
                            for (int j = 0; j < FruitEffectLists.Length; j = j + 1)
                            {
                                if (j == 0)
                                {
                                    if (FruitEffectLists[j] != 0)
                                    {
                                        CommenLists = CommenLists + _STRINGDATA_.GetString(5313) + FruitEffectLists[j].ToString() + " ";
                                    }
                                }

                                else if (j == 1)
                                {
                                    if (FruitEffectLists[j] != 0)
                                    {
                                        CommenLists = CommenLists + _STRINGDATA_.GetString(5315) + FruitEffectLists[j].ToString() + " ";
                                    }
                                }

                                else if (j == 2)
                                {
                                    if (FruitEffectLists[j] != 0)
                                    {
                                        CommenLists = CommenLists + _STRINGDATA_.GetString(5314) + FruitEffectLists[j].ToString() + " ";
                                    }
                                }
                                
                            }
                            m_FruitDataList[i].text = CommenLists;

                            // Sizes the tip background from the label: width = label width times
                            // label scale x + border.x + border.w + 2 × (−label x − border.x) +
                            // 40. For example, width 10, scale 20, borders 8 and label x −30 give
                            // 200 + 16 + 44 + 40 = 300. Height follows the same formula with y
                            // values.
                            Vector3 TipBgScale;
                            Transform FruitTipTsf = m_FruitTipBgList[i].transform;
                            Vector3 LocalPos = m_FruitDataList[i].transform.localPosition;
                            Vector3 LocalScale = m_FruitDataList[i].transform.localScale;
                            TipBgScale = m_FruitDataList[i].relativeSize;
                            TipBgScale.x *= LocalScale.x;
                            TipBgScale.x += m_FruitTipBgList[i].border.x + m_FruitTipBgList[i].border.w + (-LocalPos.x - (float)m_FruitTipBgList[i].border.x) * 2 + 40;
                            TipBgScale.y *= LocalScale.y;
                            TipBgScale.y += m_FruitTipBgList[i].border.y + m_FruitTipBgList[i].border.w + (-LocalPos.y - (float)m_FruitTipBgList[i].border.y) * 2 + 40;
                            TipBgScale.z = 1;
                            FruitTipTsf.localScale = TipBgScale;
                            // Moves the slot's tip left by half the label width plus 40, at z 3.
                            // For example, a label 200 wide puts the tip at x −140.
                            if (i == 0)
                            {
                                m_Fruit1Tip.transform.localPosition = new Vector3(-(LocalScale.x * m_FruitDataList[i].relativeSize.x / 2) - 40, 0, 3);
                            }
                            else if (i == 1)
                            {
                                m_Fruit2Tip.transform.localPosition = new Vector3(-(LocalScale.x * m_FruitDataList[i].relativeSize.x / 2) - 40, 0, 3);
                            }
                            else if (i == 2)
                            {
                                m_Fruit3Tip.transform.localPosition = new Vector3(-(LocalScale.x * m_FruitDataList[i].relativeSize.x / 2) - 40, 0, 3);
                            }
                            m_FruitObjList[i].SetActive(true);
                        }
                        else
                        {
                            m_FruitObjList[i].SetActive(false);
                        }
                    }
                    else
                    {
                        m_FruitObjList[i].SetActive(false);
                    }
                }
                else
                {
                    m_FruitObjList[i].SetActive(false);
                }
            }
            else
            {
                m_FruitObjList[i].SetActive(false);
            }
        }

        //set line 2
        if (m_lSelectFruitID == 0)
        {
            // With no fruit selected, the right plate shows its empty state.
            EmptyFruitShow(true);
        }
        else
        {
            // The selected fruit is read again from the inventory. If it has disappeared or lacks
            // static data, the plate falls back to empty, which also resets m_lSelectFruitID to 0.
            DB_ITEM_DATA itemDBData = null;
            if (GData.PlayerParams.m_ItemDatas.TryGetValue(m_lSelectFruitID, out itemDBData))
            {
                _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(itemDBData.uItemID);
                if (ItemData != null)
                {
                    m_FruitTitle.text = ItemData.pName;
                    // Same effect text scheme as the slots, but with the plate's own three labels.
                    uint[] FruitEffectLists = ItemData.GetFruitEffect();
                    m_RightFruitIcon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
                    string CommenLists = string.Empty;
                    for (int j = 0; j < FruitEffectLists.Length; j = j + 1)
                    {
                        if (j == 0)
                        {
                            if (FruitEffectLists[j] != 0)
                            {
                                CommenLists = CommenLists + _STRINGDATA_.GetString(5310) + FruitEffectLists[j].ToString() + " ";
                            }
                        }

                        else if (j == 1)
                        {
                            if (FruitEffectLists[j] != 0)
                            {
                                CommenLists = CommenLists + _STRINGDATA_.GetString(5312) + FruitEffectLists[j].ToString() + " ";
                            }
                        }

                        else if (j == 2)
                        {
                            if (FruitEffectLists[j] != 0)
                            {
                                CommenLists = CommenLists + _STRINGDATA_.GetString(5311) + FruitEffectLists[j].ToString() + " ";
                            }
                        }
                        
                    }
                    m_FruitData.text = CommenLists;

                    EmptyFruitShow(false);
                }
                else
                {
                    EmptyFruitShow(true);
                }
            }
            else
            {
                EmptyFruitShow(true);
            }
        }

    }

    /// <summary>
    /// Opens the equip picker filtered to weapons, after clearing any earlier choice. The picked
    /// item comes back through OnClickChangeEquip. The defense and HP handlers below differ only in
    /// the filter.
    /// </summary>
    private void OpenEquipWnd_Weapon(GameObject Obj)
    {
        m_itemDBDataForEquip = null;
        m_EquipWnd.ObjShow(true);
        m_EquipWnd.SetEquip(_MOLD_.AddType.WEAPON);
        m_EquipWnd.m_OnClickEquipObjCallback = this.OnClickChangeEquip;
    }

    private void OpenEquipWnd_Def(GameObject Obj)
    {
        m_itemDBDataForEquip = null;
        m_EquipWnd.ObjShow(true);
        m_EquipWnd.SetEquip(_MOLD_.AddType.DEFENSE);
        m_EquipWnd.m_OnClickEquipObjCallback = this.OnClickChangeEquip;
    }

    private void OpenEquipWnd_Hp(GameObject Obj)
    {
        m_itemDBDataForEquip = null;
        m_EquipWnd.ObjShow(true);
        m_EquipWnd.SetEquip(_MOLD_.AddType.HP);
        m_EquipWnd.m_OnClickEquipObjCallback = this.OnClickChangeEquip;
    }

    /// <summary>
    /// Each rune slot passes its own Change callback to the picker, and that callback carries the
    /// slot index 0, 1 or 2 to the server.
    /// </summary>
    private void OpenRuneWnd1(GameObject Obj)
    {
        m_SelectRuneWnd.ObjShow(true);
        m_SelectRuneWnd.SetRune(this.ChangeRune1);
    }

    private void OpenRuneWnd2(GameObject Obj)
    {
        m_SelectRuneWnd.ObjShow(true);
        m_SelectRuneWnd.SetRune(this.ChangeRune2);
    }

    private void OpenRuneWnd3(GameObject Obj)
    {
        m_SelectRuneWnd.ObjShow(true);
        m_SelectRuneWnd.SetRune(this.ChangeRune3);
    }

    /// <summary>
    /// Chooses the action by who wears the picked item. If this hero wears it, the player confirms
    /// an unload. If another hero wears it, the player confirms a change. If nobody wears it, the
    /// change is sent at once. The inventory indexer throws if the item's UID is not in
    /// m_ItemDatas.
    /// </summary>
    private void OnClickChangeEquip(DB_ITEM_DATA itemDBData)
    {
        m_itemDBDataForEquip = itemDBData;
        if (GData.PlayerParams.m_ItemDatas[itemDBData.lUniqID].lWhoEquipUniqID != 0)
        {
            if (GData.PlayerParams.m_ItemDatas[itemDBData.lUniqID].lWhoEquipUniqID == m_TargetHeroDBData.uID)
            {
                new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(2526).pString, this.UnloadEquip, null, string.Empty, string.Empty);
            }
            else
            {
                new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(167).pString, this.SendChangeEquip, null, string.Empty, string.Empty);
            }
        }
        else
        {
            SendChangeEquip();
        }
    }

    /// <summary>
    /// Closes the picker and sends the unload with a loading overlay. EndUnloadEquip runs after the
    /// reply.
    /// </summary>
    private void UnloadEquip()
    {
        m_EquipWnd.ObjShow(false);
        C2M_UnloadEquip C2MUnloadEquip = new C2M_UnloadEquip();
        C2MUnloadEquip.login_id = GData.m_lLoginID;
        C2MUnloadEquip.lEquipID = m_itemDBDataForEquip.lUniqID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MUnloadEquip, new Loading.GetDo(this.EndUnloadEquip), Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// If the item picker shows an entry for the unloaded item, that entry is given the current
    /// inventory record and redrawn.
    /// </summary>
    private void EndUnloadEquip()
    {
        if (m_SelectItemWnd.m_ItemObjList.ContainsKey(m_itemDBDataForEquip.lUniqID) == true)
        {
            m_SelectItemWnd.m_ItemObjList[m_itemDBDataForEquip.lUniqID].m_ItemDBData = GData.PlayerParams.m_ItemDatas[m_itemDBDataForEquip.lUniqID];
            m_SelectItemWnd.m_ItemObjList[m_itemDBDataForEquip.lUniqID].SetData(false, false);
        }
    }

    /// <summary>
    /// Closes the picker and sends the equip change for the current hero. No completion callback is
    /// given.
    /// </summary>
    private void SendChangeEquip()
    {
        m_EquipWnd.ObjShow(false);
        C2M_ChangeEquip C2MChangeEquip = new C2M_ChangeEquip();
        C2MChangeEquip.uHeroID = m_TargetHeroDBData.uID;
        C2MChangeEquip.lEquipUID = m_itemDBDataForEquip.lUniqID;
        C2MChangeEquip.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MChangeEquip, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// A rune already on this hero is unloaded instead of being moved. Otherwise the change is
    /// posted for slot 0, without a loading overlay. The rune indexer throws for an unknown UID.
    /// ChangeRune2 and ChangeRune3 differ only in the slot index.
    /// </summary>
    private void ChangeRune1(long RuneID)
    {
        if (GData.PlayerParams.m_RuneDatas[RuneID].lWhoEquipUniqID == m_TargetHeroDBData.uID)
        {
            UnLoadRuneByLvUp(RuneID);
        }
        else
        {
            C2M_ChangeRune C2MChangeRune = new C2M_ChangeRune();
            C2MChangeRune.uHeroID = m_TargetHeroDBData.uID;
            C2MChangeRune.lRuneUID = RuneID;
            C2MChangeRune.login_id = GData.m_lLoginID;
            C2MChangeRune.cIndex = 0;
            NetworkTask.PostPacket(C2MChangeRune);
        }
    }

    private void ChangeRune2(long RuneID)
    {
        if (GData.PlayerParams.m_RuneDatas[RuneID].lWhoEquipUniqID == m_TargetHeroDBData.uID)
        {
            UnLoadRuneByLvUp(RuneID);
        }
        else
        {
            C2M_ChangeRune C2MChangeRune = new C2M_ChangeRune();
            C2MChangeRune.uHeroID = m_TargetHeroDBData.uID;
            C2MChangeRune.lRuneUID = RuneID;
            C2MChangeRune.login_id = GData.m_lLoginID;
            C2MChangeRune.cIndex = 1;
            NetworkTask.PostPacket(C2MChangeRune);
        }

    }

    private void ChangeRune3(long RuneID)
    {
        if (GData.PlayerParams.m_RuneDatas[RuneID].lWhoEquipUniqID == m_TargetHeroDBData.uID)
        {
            UnLoadRuneByLvUp(RuneID);
        }
        else
        {
            C2M_ChangeRune C2MChangeRune = new C2M_ChangeRune();
            C2MChangeRune.uHeroID = m_TargetHeroDBData.uID;
            C2MChangeRune.lRuneUID = RuneID;
            C2MChangeRune.login_id = GData.m_lLoginID;
            C2MChangeRune.cIndex = 2;
            NetworkTask.PostPacket(C2MChangeRune);
        }
    }

    /// <summary>
    /// Sends only the rune UID, with a loading overlay; no slot index goes with it.
    /// </summary>
    private void UnLoadRuneByLvUp(long RuneID)
    {
        C2M_UnloadRune C2MUnloadRune = new C2M_UnloadRune();
        C2MUnloadRune.lRuneID = RuneID;
        C2MUnloadRune.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MUnloadRune, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// While the skill area is held down, the shared tip shows the hero's cast skill; releasing it
    /// hides the tip. The icon sprite name is the numeric attack type, so type 2 uses sprite "2".
    /// The effect line is always "--". Without a hero, a press shows nothing.
    /// </summary>
    private void SetSkillCommentTip(GameObject Obj, bool bPress)
    {
        if (bPress == true)
        {
            if (m_TargetHeroDBData == null)
            {
                return;
            }
           _SKILL_ SkillData = _GAMEDATA_<uint, _SKILL_>.GetData(_GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID).uCastSkill);
           m_SkillIcon.spriteName = ((byte)SkillData.cAtkType).ToString();
           m_SkillTipName.text = SkillData.pName;
           m_SkillTipPower.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1505).pString + SkillData.uPower;
           m_SkillTipEff.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1506).pString + "--";
           m_SkillTipLength.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1507).pString + SkillData.uAtkDist;
           m_SkillTipRange.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1508).pString + SkillData.uatkRange;
           m_SkillTip.SetActive(true);
        }
        else
        {
           m_SkillTip.SetActive(false);
        }
        return;
    }

    /// <summary>
    /// Same tip as SetSkillCommentTip, filled from the hero's normal attack skill. Both handlers
    /// write the same widgets.
    /// </summary>
    private void SetATKCommentTip(GameObject Obj, bool bPress)
    {
        if (bPress == true)
        {
            if (m_TargetHeroDBData == null)
            {
                return;
            }
           _SKILL_ SkillData = _GAMEDATA_<uint, _SKILL_>.GetData(_GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID).uAtkSkill);
           m_SkillIcon.spriteName = ((byte)SkillData.cAtkType).ToString();
           m_SkillTipName.text = SkillData.pName;
           m_SkillTipPower.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1505).pString + SkillData.uPower;
           m_SkillTipEff.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1506).pString + "--";
           m_SkillTipLength.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1507).pString + SkillData.uAtkDist;
           m_SkillTipRange.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1508).pString + SkillData.uatkRange;
           m_SkillTip.SetActive(true);
        }
        else
        {
           m_SkillTip.SetActive(false);
        }
        return;
    }

    /// <summary>
    /// Reached by name when an opening tween finishes, and ends the switch by hiding the input
    /// blocker.
    /// </summary>
    private void End()
    {
        m_BlackBtn.SetActive(false);
        return;
    }

    /// <summary>
    /// Plays the attack animation, then returns to waiting. It stops the animation, turns off
    /// looping, resets nSetmIndex, switches to the "a0" frames and starts the first pass through
    /// BeAtk.
    /// </summary>
    private void ShowAtk(GameObject Obj)
    {
        nAtkTimes = 2;
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        m_HeroBody.GetComponent<UISpriteAnimation>().isPlaying = false;
        m_HeroBody.GetComponent<UISpriteAnimation>().loop = false;
        m_HeroBody.GetComponent<UISpriteAnimation>().nSetmIndex = 0;
        m_HeroBody.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "a0";
        this.BeAtk(Obj);
    }

    /// <summary>
    /// Counts passes down: ShowAtk's value of 2 makes the first call leave 1 and re-register BeAtk.
    /// The second call leaves 0 and registers BeWait, so BeAtk runs twice before the wait loop
    /// resumes.
    /// </summary>
    private void BeAtk(GameObject Obj)
    {
        nAtkTimes--;
        m_HeroBody.GetComponent<UISpriteAnimation>().isPlaying = true;
        if (nAtkTimes > 0)
        {
            m_HeroBody.GetComponent<UISpriteAnimation>().mEndCallBack = this.BeAtk;
        }
        else
        {
            m_HeroBody.GetComponent<UISpriteAnimation>().mEndCallBack = this.BeWait;
        }
    }

    /// <summary>
    /// Restores the looping wait frames ("w0") from the first frame.
    /// </summary>
    private void BeWait(GameObject Obj)
    {
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        m_HeroBody.GetComponent<UISpriteAnimation>().loop = true;
        m_HeroBody.GetComponent<UISpriteAnimation>().nSetmIndex = 0;
        m_HeroBody.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "w0";
        m_HeroBody.GetComponent<UISpriteAnimation>().isPlaying = true;
    }

    /// <summary>
    /// If the lowest bit of the player flag is set, this asks the server to delete it and clears it
    /// locally at once. That way a later show does not send the request again.
    /// </summary>
    private void UpdateFlag()
    {
        if ((GData.PlayerParams.m_SelfData.uFlag & 1u) != 0)
        {
            C2M_ModifyFlag C2MModifyFlag = new C2M_ModifyFlag();
            C2MModifyFlag.del = 1u;
            C2MModifyFlag.add = 0;
            C2MModifyFlag.login_id = GData.m_lLoginID;
            NetworkTask.PostPacket(C2MModifyFlag);
            TransData.DelFlag(1u, ref GData.PlayerParams.m_SelfData.uFlag);
        }
    }

    /// <summary>
    /// Asks for confirmation with a text formatted with the hero's count. Confirming sends the
    /// break request.
    /// </summary>
    private void BreakHero()
    {
        new Tip(TipWnd.TipType.CHOOSE, string.Format(_STRINGDATA_.GetString(5505), m_TargetHeroDBData.uNum.ToString()), this.SendBreakHero, null, string.Empty, string.Empty);
    }

    private void SendBreakHero()
    {
        C2M_BreakHero C2MBreakHero = new C2M_BreakHero();
        C2MBreakHero.uID = m_TargetHeroDBData.uID;
        C2MBreakHero.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MBreakHero, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Asks for confirmation, then saves the fruit on the right plate to this hero.
    /// EmptyFruitShow(true) hides the save button whenever no fruit is selected.
    /// </summary>
    private void SaveFruitBtn(GameObject Obj)
    {
        new Tip(TipWnd.TipType.CHOOSE, _STRINGDATA_.GetString(5318), this.OnSaveFruitBtn, null, string.Empty, string.Empty);
    }

    private void OnSaveFruitBtn()
    {
        C2M_SaveFruit C2MSaveFruit = new C2M_SaveFruit();
        C2MSaveFruit.login_id = GData.m_lLoginID;
        C2MSaveFruit.lFruitID = m_lSelectFruitID;
        C2MSaveFruit.uHeroID = m_TargetHeroDBData.uID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MSaveFruit, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Asks for confirmation, then removes the fruit whose UID the RemoveFruitN handler stored in
    /// m_lRemoveFruitID.
    /// </summary>
    private void RemoveFruitBtn()
    {
        new Tip(TipWnd.TipType.CHOOSE, _STRINGDATA_.GetString(5317), OnRemoveFruitBtn, null, string.Empty, string.Empty);
    }

    private void OnRemoveFruitBtn()
    {
        C2M_RemoveFruit C2MRemoveFruit = new C2M_RemoveFruit();
        C2MRemoveFruit.login_id = GData.m_lLoginID;
        C2MRemoveFruit.uHeroID = m_TargetHeroDBData.uID;
        C2MRemoveFruit.lFruitID = m_lRemoveFruitID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MRemoveFruit, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Switches the fruit slots into removal mode: all tips and remove buttons show, a click on a
    /// slot starts removal, and the hold-to-show tips are switched off. Pointing m_RemoveBtn at
    /// CloseRemoveAttrib makes the same button leave this mode.
    /// </summary>
    private void OpenRemoveAttrib()
    {
        m_Fruit1Tip.SetActive(true);
        m_Fruit2Tip.SetActive(true);
        m_Fruit3Tip.SetActive(true);
        m_Fruit1RemoveBtn.SetActive(true);
        m_Fruit2RemoveBtn.SetActive(true);
        m_Fruit3RemoveBtn.SetActive(true);
        UIEventListener.Get(m_FruitObjList[0]).onClick = RemoveFruit1;
        UIEventListener.Get(m_FruitObjList[1]).onClick = RemoveFruit2;
        UIEventListener.Get(m_FruitObjList[2]).onClick = RemoveFruit3;
        UIEventListener.Get(m_FruitObjList[0]).onPress = null;
        UIEventListener.Get(m_FruitObjList[1]).onPress = null;
        UIEventListener.Get(m_FruitObjList[2]).onPress = null;
        m_RemoveBtn.functionName = "CloseRemoveAttrib";
    }

    /// <summary>
    /// Undoes OpenRemoveAttrib: it hides tips and remove buttons, drops the click handlers,
    /// restores the press tips and points m_RemoveBtn back at OpenRemoveAttrib.
    /// </summary>
    private void CloseRemoveAttrib()
    {
        m_Fruit1Tip.SetActive(false);
        m_Fruit2Tip.SetActive(false);
        m_Fruit3Tip.SetActive(false);
        m_Fruit1RemoveBtn.SetActive(false);
        m_Fruit2RemoveBtn.SetActive(false);
        m_Fruit3RemoveBtn.SetActive(false);
        UIEventListener.Get(m_FruitObjList[0]).onClick = null;
        UIEventListener.Get(m_FruitObjList[1]).onClick = null;
        UIEventListener.Get(m_FruitObjList[2]).onClick = null;
        UIEventListener.Get(m_FruitObjList[0]).onPress = OpenFruitTip1;
        UIEventListener.Get(m_FruitObjList[1]).onPress = OpenFruitTip2;
        UIEventListener.Get(m_FruitObjList[2]).onPress = OpenFruitTip3;
        m_RemoveBtn.functionName = "OpenRemoveAttrib";
    }

    /// <summary>
    /// The slot's tip is visible only while the slot is held.
    /// </summary>
    private void OpenFruitTip1(GameObject Obj, bool bPress)
    {
        m_Fruit1Tip.SetActive(bPress);
    }

    private void OpenFruitTip2(GameObject Obj, bool bPress)
    {
        m_Fruit2Tip.SetActive(bPress);
    }

    private void OpenFruitTip3(GameObject Obj, bool bPress)
    {
        m_Fruit3Tip.SetActive(bPress);
    }

    /// <summary>
    /// Reads the hero's fruit UIDs and stores slot 0's UID for OnRemoveFruitBtn, then asks for
    /// confirmation. RemoveFruit2 and RemoveFruit3 use index 1 and 2.
    /// </summary>
    private void RemoveFruit1(GameObject Obj)
    {
        long[] FruitID = m_TargetHeroDBData.GetFruits();
        m_lRemoveFruitID = FruitID[0];
        RemoveFruitBtn();
    }

    private void RemoveFruit2(GameObject Obj)
    {
        long[] FruitID = m_TargetHeroDBData.GetFruits();
        m_lRemoveFruitID = FruitID[1];
        RemoveFruitBtn();
    }

    private void RemoveFruit3(GameObject Obj)
    {
        long[] FruitID = m_TargetHeroDBData.GetFruits();
        m_lRemoveFruitID = FruitID[2];
        RemoveFruitBtn();
    }

    /// <summary>
    /// Opens the item picker loaded with fruit items; the choice comes back through SelectFruit.
    /// </summary>
    private void OpenSelectFruit(GameObject Obj)
    {
        m_SelectItemWnd.ObjShow(true);
        m_SelectItemWnd.SetFruitItemData();
    }

    /// <summary>
    /// Two-choice dialog: the first callback sells one copy and the second sells every copy, with
    /// strings 5325 and 5326 as the choice texts.
    /// </summary>
    private void SellHeroBtn(GameObject Obj)
    {
        new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5324).pString, this.SellHeroOne, this.SellHeroAll, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5325).pString, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5326).pString);
    }

    /// <summary>
    /// Confirms a single sale, showing the static sell price of one copy.
    /// </summary>
    private void SellHeroOne()
    {
        _HERODATA_ SellHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(5327).pString, SellHeroData.uSellGold), this.SellOneHero, null, string.Empty, string.Empty);
    }

    /// <summary>
    /// Confirms selling every copy, showing price times count. For example, 100 gold × 3 copies
    /// shows 300.
    /// </summary>
    private void SellHeroAll()
    {
        _HERODATA_ SellHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(5327).pString, SellHeroData.uSellGold * m_TargetHeroDBData.uNum), this.SellAllHero, null, string.Empty, string.Empty);
    }

    private void SellOneHero()
    {
        SellHero(1);
    }

    private void SellAllHero()
    {
        SellHero(m_TargetHeroDBData.uNum);
    }

    /// <summary>
    /// Sends the hero ID and the number of copies to sell, with a loading overlay.
    /// </summary>
    private void SellHero(uint SellNum)
    {
        C2M_SellHeroFromCharacter C2MSellHeroFromCharacter = new C2M_SellHeroFromCharacter();
        C2MSellHeroFromCharacter.uHeroID = m_TargetHeroDBData.uID;
        C2MSellHeroFromCharacter.uSellNum = SellNum;
        C2MSellHeroFromCharacter.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(C2MSellHeroFromCharacter, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Callback from the item picker. Items that are not fruit are ignored and the picker stays
    /// open. A fruit becomes the selection: its effect text fills the right plate, the plate leaves
    /// its empty state and the picker closes.
    /// </summary>
    private void SelectFruit(object Obj)
    {
        DB_ITEM_DATA DB = Obj as DB_ITEM_DATA;
        _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(DB.uItemID);
        if (ItemData.Type != _ITEMOOM_.ItemType.FRUIT)
        {
            return;
        }
        m_lSelectFruitID = DB.lUniqID;
        m_FruitTitle.text = ItemData.pName;
        uint[] FruitEffectLists = ItemData.GetFruitEffect();
        m_RightFruitIcon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
        string CommenLists = string.Empty;
        for (int j = 0; j < FruitEffectLists.Length; j = j + 1)
        {
            if (j == 0)
            {
                if (FruitEffectLists[j] != 0)
                {
                    CommenLists = CommenLists + _STRINGDATA_.GetString(5310) + FruitEffectLists[j].ToString() + " ";
                }
            }

            else if (j == 1)
            {
                if (FruitEffectLists[j] != 0)
                {
                    CommenLists = CommenLists + _STRINGDATA_.GetString(5312) + FruitEffectLists[j].ToString() + " ";
                }
            }

            else if (j == 2)
            {
                if (FruitEffectLists[j] != 0)
                {
                    CommenLists = CommenLists + _STRINGDATA_.GetString(5311) + FruitEffectLists[j].ToString() + " ";
                }
            }
            
        }
        m_FruitData.text = CommenLists;

        EmptyFruitShow(false);
        m_SelectItemWnd.ObjShow(false);
    }

    /// <summary>
    /// Switches the right plate between its empty placeholder and the filled fruit view. Going
    /// empty also clears m_lSelectFruitID, so later reads see no selection.
    /// </summary>
    public void EmptyFruitShow(bool bShow)
    {
        if (bShow == true)
        {
            m_lSelectFruitID = 0;
        }
        m_EmptyFruit.SetActive(bShow);
        m_FruitTitle.gameObject.SetActive(!bShow);
        m_FruitData.gameObject.SetActive(!bShow);
        m_FruitFrame.SetActive(!bShow);
        m_RightFruitIcon.gameObject.SetActive(!bShow);
        m_SaveFruitBtn.SetActive(!bShow);
        m_RightFruitTitleBg.SetActive(!bShow);
    }
    //Statue
	public UILabel m_ATK;
	//Defense
	public UILabel m_DEF;
	//HP
	public UILabel m_HP;
	//每秒攻速
	public UILabel m_ATKSpeed;
	//跑速
	public UILabel m_Speed;
    /// <summary>
    /// Name colours for god powers: lock for disabled ones and unlock for enabled ones.
    /// </summary>
    public Color GodPowerLockColor;
    public Color GodPowerUnLockColor;
    public GameObject m_GodPowerBg;

    /// <summary>
    /// Each panel tween is paired with an open flag. The flags flip when a tween starts, and
    /// UpdateData sets them to their starting values.
    /// </summary>
    public TweenPositionEx m_TweenStatue;
	private bool m_bStatueOpen = false;

	public TweenPositionEx m_TweenEquip;
	private bool m_bEquipOpen = false;

	public TweenPositionEx m_TweenSkill;
	private bool m_bSkillOpen = false;

	public TweenPositionEx m_TweenGodPower;
	private bool m_bGodPowerOpen = false;

	/// <summary>
	/// Open flag for the story panel, whose tween is m_HeroStoryPos.
	/// </summary>
	private bool m_bGodDataOpen = false;

	public TweenPositionEx m_TweenLeftArea;
	/// <summary>
	/// Starts false here, but UpdateData sets it to true before any switch. Only story visits and
	/// OpenTab change it.
	/// </summary>
	private bool m_bLeftAreaOpen = false;

	public TweenPositionEx m_TweenFruit;
	private bool m_bFruitOpen = false;
	//line 1
	public GameObject m_AtkSkill;
	public GameObject m_Skill;
	public GameObject m_SkillTip;
	public GameObject m_ShowAtkUse;
	public UISprite m_SkillIcon;
    public UILabel m_SkillTipName;
    public UILabel m_SkillTipPower;
    public UILabel m_SkillTipEff;
    public UILabel m_SkillTipLength;
    public UILabel m_SkillTipRange;
    /// <summary>
    /// Hero shown by the window, set by SetData. Every packet builder and tip reads its uID, uNum
    /// or fruits.
    /// </summary>
    public DB_HERO_DATA m_TargetHeroDBData;
    //story
    public HeroStoryWnd m_HeroStoryWnd;
    /// <summary>
    /// Story panel tween. GodDataControl points its target at this window.
    /// </summary>
    public TweenPositionEx m_HeroStoryPos;

    //line 2
    public UILabel m_FruitTitle;
    public UILabel m_FruitData;
    public GameObject m_EmptyFruit;
    public UISprite m_RightFruitIcon;
    public GameObject m_Fruit1RemoveBtn;
    public GameObject m_Fruit1Tip;
    public UILabel m_Fruit2Data;
    public UISprite m_Fruit2Icon;
    public GameObject m_Fruit2RemoveBtn;
    public GameObject m_Fruit2Tip;
    public UILabel m_Fruit3Data;
    public UISprite m_Fruit3Icon;
    public GameObject m_Fruit3RemoveBtn;
    public GameObject m_Fruit3Tip;
    public GameObject m_SaveFruitBtn;
    public GameObject m_RemoveFruitBtn;
    public SelectItemWnd m_SelectItemWnd;
    public GameObject m_FruitPlate;
    /// <summary>
    /// UID of the fruit on the right plate, where 0 means none. SelectFruit and EmptyFruitShow keep
    /// it in step with the plate.
    /// </summary>
    public long m_lSelectFruitID;
    /// <summary>
    /// Fruit UID waiting for removal confirmation, set by RemoveFruit1 to RemoveFruit3.
    /// </summary>
    public long m_lRemoveFruitID;
    /// <summary>
    /// Button whose message name is swapped to toggle fruit removal mode.
    /// </summary>
    public UIButtonMessage m_RemoveBtn;
    public GameObject m_FruitFrame;
    public GameObject m_RightFruitTitleBg;
    public GameObject m_RightFruitTip;
    /// <summary>
    /// Per-slot fruit widgets, indexed 0 to 2 like the fruit UIDs; SetData and SetBtn assume three
    /// entries.
    /// </summary>
    public List<GameObject> m_FruitObjList = new List<GameObject>();
    public List<UISprite> m_FruitIconList = new List<UISprite>();
    public List<UILabel> m_FruitDataList = new List<UILabel>();
    public List<UISprite> m_FruitTipBgList = new List<UISprite>();
    //line 3
    public EquipWnd m_EquipWnd;
    /// <summary>
    /// Equip slot sprites (weapon, defense, HP), cached by Init in the same order as the equip
    /// UIDs.
    /// </summary>
    private UISprite[] m_Equip = new UISprite[3];
    public SelectRuneWnd m_SelectRuneWnd;
    /// <summary>
    /// Rune slot sprites, cached by Init in slot order.
    /// </summary>
    private UISprite[] m_Rune = new UISprite[3];
    /// <summary>
    /// Animated hero art. Update copies its frame to the shadow.
    /// </summary>
    public UISprite m_HeroBody;
    public UISprite m_HeroBodyShadow;

    //line 4
    public UIDraggablePanelSp m_BtnListDrag;

    //btn
    public GameObject m_BtnObj2;
    public GameObject m_ReturnBtn;
    /// <summary>
    /// Destroyed by SetData when the hero has no story text.
    /// </summary>
    public GameObject m_GodDataBtn;
    /// <summary>
    /// Input blocker shown while panels switch and hidden by End or UpdateData.
    /// </summary>
    public GameObject m_BlackBtn;
    public GameObject m_Equip_Weapon;
    public GameObject m_Equip_Def;
    public GameObject m_Equip_Hp;
    public GameObject m_Equip_Rune1;
    public GameObject m_Equip_Rune2;
    public GameObject m_Equip_Rune3;
    public GameObject m_EquipRuneBg;
    public GameObject m_SellHeroBtn;

    //name
    public UILabel m_HeroName;
    public UILabel m_HeroLv;
    public UILabel m_AtkName;
    public UILabel m_AtkComment;
    public UILabel m_SkillName;
    public UILabel m_SkillComment;
    public UILabel m_SpecialSkillName;
    public UILabel m_SpecialSkillComment;
    public UILabel m_BattleTimes;
    public UILabel m_ColdDownTime;
    public UILabel m_Faith;
    public UISprite m_ArmyType;
    public UISprite m_ForceType;
    public UISprite m_RankBox;
    public UISprite m_Face;
    public GameObject m_Statue;
    public GameObject m_SkillGameObj;

    //BreakHeroBtn
    public GameObject m_BreakHeroBtn;
}
