/*
 * Creates the system settings window. It loads the SystemSetWnd prefab under Parent and places it
 * at z -300. It then hands over the quit and close callbacks, fills the labels, and records
 * whether the code buttons show.
 */
using UnityEngine;
using TELRELIN.GameData;



public class SystemSet
{
    public SystemSetWnd m_SystemSetWnd = null;

    public SystemSet(GameObject Parent, SystemSetWnd.BtnDo QuitBtn = null, SystemSetWnd.BtnDo CloseBtnDo = null, bool bQuitGame = true, bool bShowVitem = true)
    {
        m_SystemSetWnd = GData.dataLoadManager.LoadObject("SystemSetWnd", "OOMGUI/MainScreen/").GetComponent<SystemSetWnd>();
        m_SystemSetWnd.transform.parent = Parent.transform;
        // 设置层次
        m_SystemSetWnd.transform.position = new Vector3(0, 0f, -300f);
        
        m_SystemSetWnd.m_QuitBtnDo = QuitBtn;
        m_SystemSetWnd.m_CloseBtnDo = CloseBtnDo;
        m_SystemSetWnd.gameObject.SetActive(true);
        m_SystemSetWnd.SetSystemSetWndData(bQuitGame);
        // Set after activation but still read in time, because Unity calls Start later, before the
        // object's first frame update.
        m_SystemSetWnd.m_bShowVitem = bShowVitem;
    }
}
