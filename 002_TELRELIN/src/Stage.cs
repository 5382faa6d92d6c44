/*
 * Loads a StageObj prefab under Area at Pos, gives it the stage data, window and both callbacks,
 * and routes its click to SelectAndGoBattle, so a first tap selects the stage and a second goes to
 * battle.
 */
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Loads a StageObj under the stage row and wires its click.
/// </summary>
public class Stage
{
    public StageObj m_StageObj;

    public Stage(GameObject Area, Vector3 Pos, _OOMSTAGEDATA_ StageData, GameObject Wnd, StageObj.StageAction GoBattle, StageObj.StageAction Click)
    {
        m_StageObj = GData.dataLoadManager.LoadObject("StageObj", "OOMGUI/StageWnd/").GetComponent<StageObj>();
        m_StageObj.transform.parent = Area.transform;
        m_StageObj.transform.localPosition = Pos;
        m_StageObj.gameObject.AddComponent<UIDragPanelContentsSp>();
        m_StageObj.m_StageData = StageData;
        m_StageObj.m_Wnd = Wnd;
        m_StageObj.m_GoBattle = GoBattle;
        m_StageObj.m_Click = Click;
        // This must come after the assignments above, because SetData reads m_StageData; it also
        // leaves the stage unselected.
        m_StageObj.SetData();
        UIEventListener.Get(m_StageObj.gameObject).onClick = m_StageObj.SelectAndGoBattle;
        NGUITools.SetActive(m_StageObj.gameObject, true);
    }
}
