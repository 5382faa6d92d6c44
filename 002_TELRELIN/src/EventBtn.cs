/*
 * Turns an existing object into a tutorial step button. AddEventBtn attaches an EventBtn and a
 * UIButtonMessage that sends Next to the tutorial window on click. It also pushes the object's
 * collider center along z and records the EventBtn in the tutorial window's list. BeReset undoes
 * this: it restores the saved center and removes both added components.
 */
using UnityEngine;

/// <summary>
/// 蒙板下的按钮脚本
/// </summary>
public class EventBtn : MonoBehaviour
{
    public UIButtonMessage t_Message;           //Message脚本           
    public GameObject m_Obj;                    //按钮
    /// <summary>
    /// Saved before the z shift so BeReset can put it back.
    /// </summary>
    public Vector3 m_OriCenter;                 //原碰撞框Center
    /// <summary>
    /// 恢复原碰撞框并移除按钮脚本
    /// </summary>
    public void BeReset()
    {
        // Picks the collider the same way AddEventBtn did: a BoxCollider if present, otherwise a
        // SphereCollider.
        if (m_Obj.GetComponent<BoxCollider>() != null)
            m_Obj.GetComponent<BoxCollider>().center = m_OriCenter;
        else
            m_Obj.GetComponent<SphereCollider>().center = m_OriCenter;
        Destroy(t_Message);
        Destroy(this);
    }
}

/// <summary>
/// 添加按钮脚本
/// </summary>
public class AddEventBtn
{
    public EventBtn m_EventBtn;
    public AddEventBtn(GameObject Obj)
    {
        m_EventBtn = Obj.AddComponent<EventBtn>();
        m_EventBtn.m_Obj = Obj;
        m_EventBtn.t_Message = Obj.AddComponent<UIButtonMessage>();
        // Clicks on Obj are forwarded by name to the tutorial window's Next method.
        m_EventBtn.t_Message.target = MainScreenEx.m_MainScreenEx.m_TutorialWnd.gameObject;
        m_EventBtn.t_Message.functionName = "Next";
        if (Obj.GetComponent<BoxCollider>() != null)
        {   //如果有BoxCollider
            m_EventBtn.m_OriCenter = new Vector3(Obj.GetComponent<BoxCollider>().center.x, Obj.GetComponent<BoxCollider>().center.y, Obj.GetComponent<BoxCollider>().center.z);
            // The new center z is -1500 minus the object's world z, while x and y stay. For
            // example, at world z = -200 the center moves to z = -1300.
            Obj.GetComponent<BoxCollider>().center = new Vector3(Obj.GetComponent<BoxCollider>().center.x, Obj.GetComponent<BoxCollider>().center.y, -1500F - Obj.transform.position.z);
        }
        else
        {   //如果有SphereCollider
            m_EventBtn.m_OriCenter = new Vector3(Obj.GetComponent<SphereCollider>().center.x, Obj.GetComponent<SphereCollider>().center.y, Obj.GetComponent<SphereCollider>().center.z);
            Obj.GetComponent<SphereCollider>().center = new Vector3(Obj.GetComponent<SphereCollider>().center.x, Obj.GetComponent<SphereCollider>().center.y, -1500F - Obj.transform.position.z);
        }
        //需要将此脚本加在TutorialWnd数组的根中以便于删除按钮
        MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_EventBtnList.Add(m_EventBtn);
    }
}
