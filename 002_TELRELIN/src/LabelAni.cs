/*
 * Shows a text label that slides from a start point by a given distance in one of four directions,
 * then fades out over 0.3 seconds and destroys itself. SetData starts the position tween and names
 * StartAlpha as its finish callback. StartAlpha starts the fade and names DestoryThis as its
 * finish callback. DestoryThis sends the stored function name to the target, if one is set, and
 * then removes the label.
 */
using UnityEngine;

public class LabelAni : MonoBehaviour {
    
    public TweenPositionEx m_TweenPos;
    public TweenAlpha m_TweenAlpha;
    public UILabel m_Text;
    public GameObject m_Target;
    public string m_pFunctionName;
    
    public enum PositionType:byte
    {
		LEFT,
		UP,
		RIGHT,
		DOWN,
    }
    
    public void SetData (GameObject t_Target,string t_pFunctionName,PositionType t_Type, Vector3 Start, float t_fDistance,float Scale,string pComment,float fTime) {
        m_Text.transform.localScale = new Vector3(Scale, Scale, 1.0f);
        m_Text.text = pComment;
        m_Target = t_Target;
        m_pFunctionName = t_pFunctionName;
        m_TweenPos.m_from = Start;
        
        if (t_Type == PositionType.LEFT) {
            m_TweenPos.m_to = new Vector3(Start.x - t_fDistance, Start.y, Start.z);
        }
        else if (t_Type == PositionType.UP) {
            // Example: Start (10, 0, 0) and distance 50 give an end point of (10, 50, 0).
            m_TweenPos.m_to = new Vector3(Start.x, Start.y + t_fDistance, Start.z);
        }
        else if (t_Type == PositionType.RIGHT) {
            m_TweenPos.m_to = new Vector3(Start.x + t_fDistance, Start.y, Start.z);
        }
        else {
            // DOWN is also the fallback for any value not matched above.
            m_TweenPos.m_to = new Vector3(Start.x, Start.y - t_fDistance, Start.z);
        }
        
        m_TweenPos.duration = fTime;
        m_TweenPos.m_target = this.gameObject;
        m_TweenPos.m_functionName = "StartAlpha";
        m_TweenPos.Play(true);
    }
    
    void StartAlpha()
    {
        m_TweenAlpha.from = 1.0f;
        m_TweenAlpha.to = 0.0f;
        m_TweenAlpha.duration = 0.3f;
        m_TweenAlpha.eventReceiver = this.gameObject;
        m_TweenAlpha.callWhenFinished = "DestoryThis";
        m_TweenAlpha.Play(true);
    }
    
    void DestoryThis()
    {
        if (m_Target != null) {
            // DontRequireReceiver means a target without this method raises no error.
            m_Target.SendMessage(m_pFunctionName, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(this.gameObject);
    }
}
