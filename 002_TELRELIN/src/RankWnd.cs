using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// PvP ranking list. Opening it asks the server for the ranking; the reply comes back through
/// PvpBattleWnd.UpdatePvpRankData.
/// </summary>
public class RankWnd : MonoBehaviour
{
    public GameObject m_List;           //排名列表
    public UIPanel m_MainArea;          //可拖动区域
    public GameObject m_ReturnBtn;      //返回按钮
    public List<RankObj> m_RankObjs = new List<RankObj>();

    void Start()
    {
        UIEventListener.Get(m_ReturnBtn).onClick = ReturnBtn;
        C2M_GetPvpRank protocol = new C2M_GetPvpRank();
        protocol.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Rebuilds the rows in rank order; each RankObj fills its labels in its own Start.
    /// </summary>
    public void UpdateDataByPvpRankData(DB_PVP_RANK[] pvpRankDbDatas)
    {
        foreach (RankObj Obj in m_RankObjs)
        {
            DestroyImmediate(Obj.gameObject);
        }
        m_RankObjs.Clear();
        foreach (DB_PVP_RANK pvpRankDbData in pvpRankDbDatas)
        {
            RankObj Obj = GData.dataLoadManager.LoadObject("RankObj", "OOMGUI/PvpWnd/").GetComponent<RankObj>();
            Obj.transform.parent = m_List.transform;
            Obj.transform.localPosition = new Vector3(0, 0, -5);
            Obj.name = UIGridSp.GetSortNum(pvpRankDbData.nRank);
            Obj.gameObject.AddComponent<UIDragPanelContentsSp>();
            Obj.m_pvpRankDbData = pvpRankDbData;
            NGUITools.SetActive(Obj.gameObject, true);
            m_RankObjs.Add(Obj);
        }
        m_List.GetComponent<UIGridSp>().Reposition(true);
        m_MainArea.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
    }

    void ReturnBtn(GameObject Obj)
    {
        Destroy(gameObject);
    }
}
