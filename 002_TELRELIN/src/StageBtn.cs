using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Loads a BtnObj under the button row; a click hands the button object to Click.
/// </summary>
public class StageBtn
{
    public BtnObj m_BtnObj;

    public StageBtn(GameObject Area, Vector3 Pos, GameObject Wnd, _STAGEBTN_ BtnData, UIEventListener.VoidDelegate Click)
    {
        m_BtnObj = GData.dataLoadManager.LoadObject("BtnObj", "OOMGUI/StageWnd/").GetComponent<BtnObj>();
        m_BtnObj.transform.parent = Area.transform;
        m_BtnObj.transform.localPosition = Pos;
        m_BtnObj.gameObject.AddComponent<UIDragPanelContentsSp>();
        m_BtnObj.m_BtnData = BtnData;
        m_BtnObj.m_Wnd = Wnd;
        m_BtnObj.m_BtnName.text = BtnData.pBtnName;
        m_BtnObj.CancelSelect();
        UIEventListener.Get(m_BtnObj.gameObject).onClick = Click;
        NGUITools.SetActive(m_BtnObj.gameObject, true);
    }
}
