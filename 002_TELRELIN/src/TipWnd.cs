using UnityEngine;

/// <summary>
/// Message box over every window. TIP has one button, CHOOSE has yes and no; a button closes the
/// box, then runs its callback (the TIP button runs the yes callback).
/// </summary>
public class TipWnd : MonoBehaviour
{
    public enum TipType : byte
    {
        TIP,        //提示
        CHOOSE,     //选择
    }

    public delegate void YesDo();
    public delegate void NoDo();

    public UILabel m_Text;
    public GameObject m_OkBtn;
    public GameObject m_YesBtn;
    public GameObject m_NoBtn;
    public UILabel m_YesName;
    public UILabel m_NoName;

    private YesDo m_YesDo;
    private NoDo m_NoDo;

    /// <summary>
    /// An empty button name keeps the button's own text.
    /// </summary>
    public void SetData(TipType type, string pText, YesDo yesDo, NoDo noDo, string pYesName, string pNoName)
    {
        m_Text.text = pText;
        m_YesDo = yesDo;
        m_NoDo = noDo;
        m_OkBtn.SetActive(type == TipType.TIP);
        m_YesBtn.SetActive(type == TipType.CHOOSE);
        m_NoBtn.SetActive(type == TipType.CHOOSE);
        if (pYesName != string.Empty)
        {
            m_YesName.text = pYesName;
        }
        if (pNoName != string.Empty)
        {
            m_NoName.text = pNoName;
        }
        UIEventListener.Get(m_OkBtn).onClick = OnClickYes;
        UIEventListener.Get(m_YesBtn).onClick = OnClickYes;
        UIEventListener.Get(m_NoBtn).onClick = OnClickNo;
    }

    void OnClickYes(GameObject obj)
    {
        Close();
        if (m_YesDo != null)
        {
            m_YesDo();
        }
    }

    void OnClickNo(GameObject obj)
    {
        Close();
        if (m_NoDo != null)
        {
            m_NoDo();
        }
    }

    void Close()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}

/// <summary>
/// Opens a TipWnd in front of everything under the main screen.
/// </summary>
public class Tip
{
    public TipWnd m_TipWnd;

    public Tip(TipWnd.TipType type, string pText, TipWnd.YesDo yesDo = null, TipWnd.NoDo noDo = null, string pYesName = "", string pNoName = "")
    {
        m_TipWnd = GData.dataLoadManager.LoadObject("TipWnd", "OOMGUI/MainScreenEx/").GetComponent<TipWnd>();
        m_TipWnd.transform.parent = MainScreenEx.m_MainScreenEx.transform;
        m_TipWnd.transform.localPosition = new Vector3(0, 0, -2000);
        m_TipWnd.gameObject.SetActive(true);
        m_TipWnd.SetData(type, pText, yesDo, noDo, pYesName, pNoName);
    }
}
