using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// One row of the codex: a unit group with a picture per unit; unused slots are hidden.
/// </summary>
public class HeroCollObj : MonoBehaviour
{
    public HeroCollWnd m_HeroCollWnd;                                               //图鉴界面
    public UILabel m_GroupName;                                                     //兵种群名
    public List<HeroCollPicObj> m_HeroList = new List<HeroCollPicObj>();            //单位图片

    /// <summary>
    /// uID is a row of the groups table; its unit ids fill the pictures in order.
    /// </summary>
    public void UpdateList(uint uID)
    {
        _GROUPS_ Group = _GAMEDATA_<uint, _GROUPS_>.GetData(uID);
        m_GroupName.text = Group.pName;
        for (int i = 0; i < m_HeroList.Count; ++i)
        {
            if (i < Group.nGroupIDs.Length && Group.nGroupIDs[i] > 0)
            {
                m_HeroList[i].m_HeroCollWnd = m_HeroCollWnd;
                m_HeroList[i].UpdateHero((uint)Group.nGroupIDs[i]);
            }
            else
            {
                m_HeroList[i].gameObject.SetActive(false);
            }
        }
    }
}
