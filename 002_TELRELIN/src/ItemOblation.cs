/*
 * Draws one sacrifice slot from m_ItemOblation each time SetData runs: a null item hides the frame
 * and icon, otherwise both are shown.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class ItemOblation : MonoBehaviour
{

    public UISprite m_RankBox,m_ItemIcon;
    public DB_ITEM_DATA m_ItemOblation;


	void Start ()
    {
        

	}

	void Update ()
    {
	}

    public void SetData()
    {
        if (null == m_ItemOblation)
        {
            m_RankBox.gameObject.SetActive(false);
            m_ItemIcon.gameObject.SetActive(false);
        }
        else
        {
            m_RankBox.gameObject.SetActive(true);
            m_ItemIcon.gameObject.SetActive(true);
            var data = _ITEMOOM_.GetData(m_ItemOblation.uItemID);
            // The rank is cast to the RANK enum, so its name, not its number, completes the frame
            // sprite name.
            m_RankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)data.cRank;
            m_ItemIcon.SetIconEx(data.pIconID, "itemicon", "OOMDATA/ICON/");
        }
    }
}
