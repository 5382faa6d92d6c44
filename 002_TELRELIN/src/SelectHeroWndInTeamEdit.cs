/*
 * Provides the hero selection window for team editing: it adds a clear button, hides the sell
 * controls and tests a hero's team flag bits. Start first wires the clear button, then runs
 * UpdateData and UpdateFlag, then hides both sell objects.
 */
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
public class SelectHeroWndInTeamEdit : SelectHeroWnd
{
    public GameObject m_ClearBtn;
    public delegate void ClickClearBtn(GameObject obj);
    /// <summary>
    /// Set by the owner; when null, clicking clear does nothing.
    /// </summary>
    public ClickClearBtn m_clickClearBtn;
    void Start()
    {
        UIEventListener.Get(m_ClearBtn).onClick = OnClickClearBtn;
        UpdateData();
        UpdateFlag();
        m_SellBtn.SetActive(false);
        m_SellBtnAreaobj.SetActive(false);
    }
    public void ClickReturnThenClose(GameObject obj)
    {
        // Only deactivates the window, so it can be shown again later.
        this.gameObject.SetActive(false);
    }
    public void OnClickClearBtn(GameObject obj)
    {
        if (m_clickClearBtn != null)
        {
            m_clickClearBtn(obj);
        }
    }
    /// <summary>
    /// Returns true when any of the low sixteen bits of uFlag is set, which is the same as (uFlag
    /// &amp; 0xFFFF) != 0; for example, 32 gives true and 65536 gives false.
    /// </summary>
    public bool IsTeam(DB_HERO_DATA heroDBData)
    {
        if ((heroDBData.uFlag & 1u) != 0 || (heroDBData.uFlag & 2u) != 0 ||
               (heroDBData.uFlag & 4u) != 0 || (heroDBData.uFlag & 8u) != 0 ||
               (heroDBData.uFlag & 16u) != 0 || (heroDBData.uFlag & 32u) != 0 ||
               (heroDBData.uFlag & 64u) != 0 || (heroDBData.uFlag & 128u) != 0 ||
               (heroDBData.uFlag & 256u) != 0 || (heroDBData.uFlag & 512u) != 0 ||
               (heroDBData.uFlag & 1024u) != 0 || (heroDBData.uFlag & 2048u) != 0 ||
               (heroDBData.uFlag & 4096u) != 0 || (heroDBData.uFlag & 8192u) != 0 ||
               (heroDBData.uFlag & 16384u) != 0 || (heroDBData.uFlag & 32768u) != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
