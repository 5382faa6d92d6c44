using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// One button of the stage-button row; it names a group of stages.
/// </summary>
public class BtnObj : MonoBehaviour
{
    public UILabel m_BtnName;
    public GameObject m_SelectShow;
    public _STAGEBTN_ m_BtnData;
    public GameObject m_Wnd;

    public void SetSelect()
    {
        m_SelectShow.SetActive(true);
    }

    public void CancelSelect()
    {
        m_SelectShow.SetActive(false);
    }
}
