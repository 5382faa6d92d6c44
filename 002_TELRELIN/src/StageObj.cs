using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// One stage in the stage row: picture, name, AP cost and the stars earned. The first click
/// selects it, a click on the selected stage goes to battle.
/// </summary>
public class StageObj : MonoBehaviour
{
    public UISprite m_StagePic;
    public UILabel m_StageName;
    public UILabel m_StageAp;
    public GameObject m_Star;
    public List<GameObject> m_StarList = new List<GameObject>();
    public GameObject m_SelectShow;

    public _OOMSTAGEDATA_ m_StageData;
    public GameObject m_Wnd;

    public delegate void StageAction(StageObj Obj);
    public StageAction m_GoBattle;
    public StageAction m_Click;

    private bool m_bSelect;

    /// <summary>
    /// Stars show the best rating stored for this stage; none when it was never cleared.
    /// </summary>
    public void SetData()
    {
        m_StagePic.spriteName = m_StageData.pStagePic;
        m_StageName.text = m_StageData.pAreaName;
        m_StageAp.text = m_StageData.nStageAp.ToString();
        int nRate = 0;
        if (GData.PlayerParams.m_StageDatas.ContainsKey(m_StageData.id))
        {
            nRate = GData.PlayerParams.m_StageDatas[m_StageData.id].cRate;
        }
        for (int i = 0; i < m_StarList.Count; ++i)
        {
            m_StarList[i].SetActive(i < nRate);
        }
        CancelSelect();
    }

    public void SelectAndGoBattle(GameObject obj)
    {
        if (m_bSelect)
        {
            m_GoBattle(this);
        }
        else
        {
            m_Click(this);
        }
    }

    public void SetSelect()
    {
        m_bSelect = true;
        m_SelectShow.SetActive(true);
    }

    public void CancelSelect()
    {
        m_bSelect = false;
        m_SelectShow.SetActive(false);
    }
}
