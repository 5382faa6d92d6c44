/*
 * Rank-up variant of the hero selection window: on start it refreshes data and flags, then hides
 * the sell button and its area.
 */
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;


public class SelectHeroWndInRankUp : SelectHeroWnd
{

    public SelectHeroWndInRankUp()
    {
    }

    // Use this for initialization
    void Start()
    {
        UpdateData(); //自我从新定义看
        UpdateFlag();//自我从新定义的方法
        m_SellBtn.SetActive(false); //卖出按钮关掉
        m_SellBtnAreaobj.SetActive(false);//同理
    }

    public void ClickReturnThenClose(GameObject obj)//现在这个obj还没有使用到-------------------
    {
        this.gameObject.SetActive(false);//返回到主界面 --- 升阶界面关闭
    }


    public bool IsPatrol(DB_HERO_DATA heroDBData)
    {
        // True only for flags strictly between HF_Rank_Up and HF_Fu_Ben; both bounds give false.
        if (heroDBData.uFlag > (uint)HERO_FLAG.HF_Rank_Up &&
            heroDBData.uFlag < (uint)HERO_FLAG.HF_Fu_Ben)
        {
            return true;
        }
        return false;
    }

    public void UpdateForReIn()
    {
        UpdateData();
        UpdateFlag();
    }//重新定义类似重新赋值



}
