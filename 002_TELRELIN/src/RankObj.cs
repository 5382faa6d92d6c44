using UnityEngine;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;


public class RankObj : MonoBehaviour
{
    public GameObject m_Rank; //排名
    public GameObject m_PlayerName; //玩家名称
    public GameObject m_PvpPoint; //PVP点数
    public GameObject m_HeadIcon; //头像
    public DB_PVP_RANK m_pvpRankDbData; //PVP排名信息数据库
    
    // Use this for initialization
	void Start () {
        // The labels are only filled when rank data was assigned before Start runs.
        if (m_pvpRankDbData != null)
        {
            m_Rank.GetComponent<UILabel>().text = m_pvpRankDbData.nRank.ToString();
            m_PlayerName.GetComponent<UILabel>().text = m_pvpRankDbData.pName;
            m_PvpPoint.GetComponent<UILabel>().text = m_pvpRankDbData.nPvpPoint.ToString();
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
