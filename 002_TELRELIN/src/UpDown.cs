using UnityEngine;

/// <summary>
/// One hop of localPosition.y: up and back with Play(true), down and back with Play(false), over
/// duration. At the end the object is back in place and m_functionName is sent to m_target.
/// </summary>
public class UpDown : MonoBehaviour
{
    public float m_fHeight = 20f;
    public float duration = 0.3f;
    public GameObject m_target;
    public string m_functionName = string.Empty;

    private bool m_bPlaying;
    private float m_fDir;
    private float m_fStartTime;
    private Vector3 m_vOrigin;

    public void Play(bool bUp)
    {
        if (!m_bPlaying)
        {
            m_vOrigin = transform.localPosition;
        }
        m_fDir = bUp ? 1f : -1f;
        m_fStartTime = Time.time;
        m_bPlaying = true;
    }

    void Update()
    {
        if (!m_bPlaying)
        {
            return;
        }
        float fFactor = duration > 0f ? (Time.time - m_fStartTime) / duration : 1f;
        if (fFactor < 1f)
        {
            transform.localPosition = m_vOrigin + new Vector3(0f, m_fDir * m_fHeight * Mathf.Sin(fFactor * Mathf.PI), 0f);
            return;
        }
        transform.localPosition = m_vOrigin;
        m_bPlaying = false;
        if (!string.IsNullOrEmpty(m_functionName))
        {
            (m_target != null ? m_target : gameObject).SendMessage(m_functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
