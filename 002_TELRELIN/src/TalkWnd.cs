/*
 * Runs a chat window that sends messages and shows received ones. Send posts the input text in a
 * C2M_Talk packet and clears the field. Update posts one empty C2M_Talk whenever bGet is set and
 * m_GetTime has passed. NewTalkObj turns each received TalkObj into a bubble, alternating sides,
 * caps the list and re-lays out the grid. ObjShow toggles visibility; the first show requests the
 * initial history behind a loading screen, and every show clears bGet.
 */
using System;
using System.Collections.Generic;
using TELRELIN.GameData;
using UnityEngine;

/// <summary>
/// 对话界面
/// </summary>
public class TalkWnd : MonoBehaviour
{

    public UIPanel m_MainArea;                     //主面板
    public GameObject m_List;                      //删格
    public GameObject m_SendBtn;                   //发送按钮
    public UIInput m_Input;                        //输入框
    public SpringPanel.OnFinished onFinished;      //移动结束是否关闭
    public DateTime m_GetTime;                     //每一分钟向服务器发送协议以获取最新对话
    public bool bGet;                              //是否需要获取自动对话
    public List<GameObject> TalkObjs = new List<GameObject>();
    private bool bLeft = true;
    private bool m_bInit;                          //部分界面数据初始化为异常，需要初始化
    private bool m_bShow;                          //窗口是否显示

    void Start()
    {
        // Uses += so other click handlers on the button are kept.
        UIEventListener.Get(m_SendBtn).onClick += Send;
    }

    void Update()
    {
        // bGet is cleared right after posting, so each arming sends a single request however long
        // m_GetTime stays in the past.
        if (DateTime.Now > m_GetTime && bGet)
        {
            TELRELIN.NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_Talk()
            {
                pTalk = string.Empty,
                login_id = GData.m_lLoginID
            });
            bGet = false;
        }
    }

    void Send(GameObject obj)
    {
        // Empty input posts nothing and leaves the field untouched.
        if (m_Input.text == string.Empty)
            return;
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_Talk()
        {
            login_id = GData.m_lLoginID, 
            pTalk = m_Input.text
        });
        m_Input.text = string.Empty; 
    }

    /// <summary>
    /// 创建数据
    /// </summary>
    TalkData CreateTakeData(TELRELIN.Network.Protocols.GameClient.GameServer.TalkObj Obj)
    {
        return new TalkData()
                   {
                       pComment = Obj.pTalk,
                       pName = Obj.pName,
                       pHeadIcon = Obj.uIconID,
                   }; 
    }

    /// <summary>
    /// 添加对话物体
    /// </summary>
    public void NewTalkObj(long lTime, TELRELIN.Network.Protocols.GameClient.GameServer.TalkObj Obj)
    {
        TalkData td = CreateTakeData(Obj);
        td.lTimeTick = lTime;
        // bLeft flips after every message, so bubbles alternate sides by arrival order, not by
        // sender.
        if (bLeft)
        {
            TalkObjLeft to = GData.dataLoadManager.LoadObject("TalkObjLeft", "OOMGUI/TalkWnd/").GetComponent<TalkObjLeft>();
            to.transform.parent = m_List.transform;
            // Parked at (1000, 1000) until RePosition lets the grid place it.
            to.transform.localPosition = new Vector3(1000F,1000F,0F);
            to.name = "TalkObj";
            to.SetData(td);
            TalkObjs.Add(to.gameObject);
        }
        else
        {
            TalkObjRight to = GData.dataLoadManager.LoadObject("TalkObjRight", "OOMGUI/TalkWnd/").GetComponent<TalkObjRight>();
            to.transform.parent = m_List.transform;
            to.transform.localPosition = new Vector3(1000F, 1000F,0F);
            to.name = "TalkObj"; 
            to.SetData(td);
            TalkObjs.Add(to.gameObject);
        }
        bLeft = !bLeft;
        RemoveTooManyTalkObj(); 
        RePosition();
    }
    
    /// <summary>
    /// 清除多余的对话
    /// </summary>
    void RemoveTooManyTalkObj()
    {
        // Runs after each single add, so dropping only the oldest object keeps the list at 50 at
        // most.
        if (TalkObjs.Count > 50)
        {
            DestroyImmediate(TalkObjs[0]);
            TalkObjs.RemoveAt(0);
        }
    }

    /// <summary>
    ///  重排
    /// </summary>
    void RePosition()
    {
        // The grid is repositioned only if activating the newest bubble returns true, and the
        // panel is reset only if both return true. TalkObjs must hold at least one object, which
        // NewTalkObj ensures.
        if (NGUITools.ActivateEndReturnTrue(TalkObjs[TalkObjs.Count - 1].transform) && m_List.GetComponent<UIGridSp>().RepositionEndReturnTrue(true))
        {
            m_MainArea.GetComponent<UIDraggablePanelSp>().ResetPosition(false);
        }
    }
    /// <summary>
    /// 窗口切换
    /// </summary>
    public void ObjShow()
    {
        // Toggles using m_bShow, which only ObjShow(bool) changes.
        ObjShow(!m_bShow);
    }
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = bShow;
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = bShow;
        }
    }

    void Init()
    {
        // The first-load request is sent once per window instance, however often the window is
        // shown.
        if (m_bInit)
            return;
        GetFirstTalkData();
        m_bInit = true;
    }
    void GetFirstTalkData()
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_Talk gc = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_Talk();
        gc.pTalk = string.Empty;
        gc.bFirstLoad = true;
        gc.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(gc, null, Loading.LoadingType.SimpleLoading, false);        
    }
    void UpdateData()
    {
        // Showing the window disarms any pending automatic request in Update.
        bGet = false;
    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }
}
