/*
 * Shows the current month's login gifts as a grid of day cells, with a detail area for the
 * selected gift. Create places the window, sets the month title, activates it and fills the grid.
 * Each cell reports clicks to ClickSetComment, which updates the item heading and name. Either
 * close button destroys the window.
 */
using UnityEngine; 
using System.Collections.Generic;

using TELRELIN.GameData;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer; 

public class LoginGiftWnd : MonoBehaviour
{
    public delegate void SetComment(LoginGiftObj LoginGiftObj);

    public UILabel m_Title;
    public UILabel m_ItemTitle;
    public UILabel m_ItemName;
    public GameObject m_CloseBtn;
    public GameObject m_BigCloseBtn;

    public UIGridEx m_Grid;
    /// <summary>
    /// Keyed by day number, starting at 1.
    /// </summary>
    public Dictionary<int, LoginGiftObj> m_LoginGiftObjList = new Dictionary<int, LoginGiftObj>();

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = DestroyThis;
        UIEventListener.Get(m_BigCloseBtn).onClick = DestroyThis;

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static LoginGiftWnd Create(Transform Parent)
    {
        LoginGiftWnd wnd = (GameObject.Instantiate(Resources.Load("OOMGUI/MainScreen/LoginGiftWnd")) as GameObject).GetComponent<LoginGiftWnd>();
        wnd.transform.parent = Parent;
        wnd.transform.localPosition = new Vector3(0, 0, -500f);
        wnd.SetTitle();
        NGUITools.SetActive(wnd.gameObject, true);
        wnd.CreateLoginGiftObjList();
        return wnd;

    }

    public void CreateLoginGiftObjList()
    {
        List<_LOGINGIFT_> LoginGiftDatas = _LOGINGIFT_.LoginGiftList[GData.PlayerParams.m_nMonth];
        // Day i uses list entry i - 1, so a 30-entry month yields days 1 to 30.
        for (int i = 1; i <= LoginGiftDatas.Count; i++)
        {
            m_LoginGiftObjList.Add(i, LoginGiftObj.Create(m_Grid.transform, LoginGiftDatas[i - 1], i, ClickSetComment));
        }
        // The grid is laid out once, after every cell has been added.
        m_Grid.Reposition();

        // The window opens with the cell for the claimed count selected, so that count must be a
        // key between 1 and the list size.
        ClickSetComment(m_LoginGiftObjList[GData.PlayerParams.cLoginGiftCount]);


    }

    private void SetTitle()
    {  
        m_Title.text = GData.PlayerParams.m_nMonth + _STRINGDATA_.GetString(174);
    }

    private void ClickSetComment(LoginGiftObj LoginGiftObj)
    {
        // With a claimed count of 5, day 5 gets string 171, day 2 gets string 173 and day 7 gets
        // string 172.
        if (LoginGiftObj.m_nDay == GData.PlayerParams.cLoginGiftCount)
        {
            m_ItemTitle.text = _STRINGDATA_.GetString(171);
        }
        else if (LoginGiftObj.m_nDay < GData.PlayerParams.cLoginGiftCount)
        {
            m_ItemTitle.text = _STRINGDATA_.GetString(173);
        }
        else
        {
            m_ItemTitle.text = _STRINGDATA_.GetString(172);
        }

        m_ItemName.text = LoginGiftObj.m_CanGetItem.pName;
    }

    private void DestroyThis(GameObject Obj)
    {
        Destroy(gameObject);
    }

}
