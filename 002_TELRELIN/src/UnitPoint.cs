/*
 * Loads a UnitPoint prefab under a given parent, shows it, and tints and places it by side: red at
 * x -280 when bLeft, otherwise blue at x 280, both at the given z.
 */
using UnityEngine;
public class UnitPoint {
    public GameObject m_UnitPoint;
    public 	UnitPoint(bool bLeft,GameObject Parent,float fPosZ)
    {
        m_UnitPoint = GData.dataLoadManager.LoadObject("UnitPoint", "OOMGUI/BattleWnd/");
        // Parenting comes before the localPosition writes, so those offsets are measured from
        // Parent.
        m_UnitPoint.gameObject.transform.parent = Parent.transform;
        NGUITools.SetActive(m_UnitPoint.gameObject, true);
        
        if (bLeft)
        {
            m_UnitPoint.GetComponentInChildren<UISprite>().color = Color.red;
            m_UnitPoint.gameObject.transform.localPosition = new Vector3(-280, 0, fPosZ);
        }
        else
        {
            m_UnitPoint.GetComponentInChildren<UISprite>().color = Color.blue;
            m_UnitPoint.gameObject.transform.localPosition = new Vector3(280, 0, fPosZ);
        }
    }

}
