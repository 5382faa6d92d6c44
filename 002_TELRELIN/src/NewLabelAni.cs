/*
 * Loads the LabelAni prefab, attaches it under the target at local zero, and starts its animation
 * with the caller's settings.
 */
using UnityEngine;

public class NewLabelAni{
    
    public LabelAni m_LabelAni;
    
    public NewLabelAni(GameObject t_Target,string t_pFunctionName,LabelAni.PositionType t_Type, Vector3 Start, float t_fDistance,float Scale,string pComment,float fTime)
    {
        m_LabelAni = GData.dataLoadManager.LoadObject("LabelAni", "OOMGUI/LoginWnd/").GetComponent<LabelAni>();
        // t_Target must not be null, because its transform is read here; the same object later
        // receives the finish message.
        m_LabelAni.gameObject.transform.parent = t_Target.transform;
        m_LabelAni.gameObject.transform.localPosition = Vector3.zero;
        m_LabelAni.SetData(t_Target, t_pFunctionName, t_Type, Start, t_fDistance, Scale, pComment, fTime);
        NGUITools.SetActive(m_LabelAni.gameObject, true);
    }
}
