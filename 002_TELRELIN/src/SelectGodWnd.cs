/*
 * Lets the player pick one of two gods and sends the choice to the server. Start sets both
 * portrait icons, binds the OK button to SendGod and shows the first god. UpdateData fills the
 * name and two skill labels from hero and skill game data, swaps the portrait sprites and records
 * the shown ID in uNowID. It allows one update per 0.25 s, and ChangeGod toggles between the two
 * IDs. SendGod reports whether the first ID is shown, and SelectGodWndCreator loads the window
 * under the main screen.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

using System;

/// <summary>
/// 选择神的界面
/// </summary>
public class SelectGodWnd : MonoBehaviour
{
    public UISprite m_God01;                         //图片1
    public UISprite m_God02;                         //图片2
    public UILabel m_GodName;                        //左半边中部名称
    public UILabel m_Skill01Name; 		             //神功1名称
    public UILabel m_Skill01Comment;                 //神功1说明
    public UILabel m_Skill02Name;                    //神功2名称
    public UILabel m_Skill02Comment;                 //神功2说明
    public GameObject m_OkBtn;                       //确定按钮
	public BoxCollider m_Box;						 //屏蔽选择按钮

    private uint uNowID;                             //目前显示的神的ID
    private uint uID1 = 46001;                       //神的ID1
    private uint uID2 = 46004;                       //神的ID2
    /// <summary>
    /// Tick value before which UpdateData ignores calls; 0 means no cooldown has started.
    /// </summary>
    private long lCDTime;                            //延迟时间
    private float fCDTime = 0.25F;                   //延迟时间的长度

    void Awake()
    {
        
    }
    void Start()
    {
        m_God01.SetIconEx("1f", "godface01", "OOMDATA/ROLE/");
        m_God02.SetIconEx("15f", "godface01", "OOMDATA/ROLE/");
        
        UIEventListener.Get(m_OkBtn).onClick = SendGod;

        UpdateData(uID1);
    } 
    void Update()
    {
      
    } 
    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData(uint uID)
    {
        // DateTime ticks are 100 ns, so the 0.25 s cooldown is 2,500,000 ticks. A call 0.1 s after
        // the last accepted one returns without changing anything, uNowID included.
        if (System.DateTime.Now.Ticks < lCDTime && lCDTime != 0) //如果CD时间未走完，则返回
            return;
        lCDTime = System.DateTime.Now.AddSeconds(fCDTime).Ticks;
        // Any ID other than uID1 takes the else branch, which shows the sprites in the opposite
        // order.
        if (uID == uID1)
        {
            m_God01.spriteName = "1f";
            m_God02.spriteName = "15f";
            _HERODATA_ hd =
                _GAMEDATA_<uint, _HERODATA_>.GetData(uID);
            // Missing hero or skill data leaves the previous labels in place, but the sprites and
            // uNowID still change.
            if (hd != null)
            {
                m_GodName.text = hd.pName;
                _SKILL_ sd =
                    _GAMEDATA_<uint, _SKILL_>.GetData(hd.uCastSkill);
                if (sd != null)
                {
                    // The skill name goes into a format string from string data; the cast skill
                    // fills the first pair of labels and the special skill the second.
                    m_Skill01Name.text = String.Format(_STRINGDATA_.GetString(5003), sd.pName);
                    m_Skill01Comment.text = sd.pComment;
                }

                sd = _GAMEDATA_<uint, _SKILL_>.GetData(hd.uSpecSkill);
                if (sd != null)
                {
                    m_Skill02Name.text = String.Format(_STRINGDATA_.GetString(5004), sd.pName);
                    m_Skill02Comment.text = sd.pComment;
                }
            }
        }
        else
        {
            m_God01.spriteName = "15f";
            m_God02.spriteName = "1f";
            _HERODATA_ hd =
                _GAMEDATA_<uint, _HERODATA_>.GetData(uID);
            if (hd != null)
            {
                m_GodName.text = hd.pName;
                _SKILL_ sd =
                    _GAMEDATA_<uint, _SKILL_>.GetData(hd.uCastSkill);
                if (sd != null)
                {
                    m_Skill01Name.text = String.Format(_STRINGDATA_.GetString(5003), sd.pName);
                    m_Skill01Comment.text = sd.pComment;
                }

                sd = _GAMEDATA_<uint, _SKILL_>.GetData(hd.uSpecSkill);
                if (sd != null)
                {
                    m_Skill02Name.text = String.Format(_STRINGDATA_.GetString(5004), sd.pName);
                    m_Skill02Comment.text = sd.pComment;
                }
            }
        }
        uNowID = uID;
    }

    void SendGod(GameObject Obj)
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_SelectGodWnd t_C2M = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_SelectGodWnd();
        // bZeus is true only while the first god is shown.
        if (uNowID == uID1)
            t_C2M.bZeus = true; 
        else
            t_C2M.bZeus = false;
        t_C2M.login_id = GData.m_lLoginID;
        NetworkTask.PostPacket(t_C2M); 
    }
    //改变
    void ChangeGod()
    {
        // Toggles from the first ID to the second and from anything else to the first; a call
        // within the cooldown does nothing.
        if (uNowID == uID1)
            UpdateData(uID2);
        else
            UpdateData(uID1);
    }
    public void CloseWnd()
    {  
        gameObject.SetActive(false);
        // The object is deactivated, then destroyed at once rather than at frame end.
        DestroyImmediate(gameObject);
    }
}

public class SelectGodWndCreator
{
    public SelectGodWndCreator()
    {
    }

    /// <summary>
    /// Stores the new window on the main screen, parents it there at local z = -1400 and activates
    /// it; its Start then fills in the first god.
    /// </summary>
    public static void CreateSelectGodWnd()
    {
        MainScreenEx.m_MainScreenEx.m_SelectGodWnd = GData.dataLoadManager.LoadObject("SelectGodWnd", "OOMGUI/TutorialWnd/").GetComponent<SelectGodWnd>();
        MainScreenEx.m_MainScreenEx.m_SelectGodWnd.gameObject.transform.parent = MainScreenEx.m_MainScreenEx.transform;
        MainScreenEx.m_MainScreenEx.m_SelectGodWnd.gameObject.transform.localPosition = new Vector3(0F, 0F, -1400F);
        NGUITools.SetActive(MainScreenEx.m_MainScreenEx.m_SelectGodWnd.gameObject, true);
    }
}
