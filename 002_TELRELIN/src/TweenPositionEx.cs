using UnityEngine;

/// <summary>
/// Moves localPosition linearly from m_from to m_to (or back with Play(false)) over duration, lands
/// exactly on the end point, switches itself off, then sends m_functionName to m_target.
/// </summary>
public class TweenPositionEx : MonoBehaviour
{
    public Vector3 m_from;
    public Vector3 m_to;
    public float duration = 1f;
    public GameObject m_target;
    public string m_functionName = string.Empty;

    private bool m_bPlaying;
    private bool m_bForward;
    private float m_fStartTime;

    public void Play(bool bForward)
    {
        m_bForward = bForward;
        m_fStartTime = Time.time;
        m_bPlaying = true;
        transform.localPosition = bForward ? m_from : m_to;
        enabled = true;
    }

    public void Stop()
    {
        m_bPlaying = false;
        enabled = false;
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
            transform.localPosition = m_bForward ? m_from + (m_to - m_from) * fFactor : m_to + (m_from - m_to) * fFactor;
            return;
        }
        transform.localPosition = m_bForward ? m_to : m_from;
        Stop();
        if (!string.IsNullOrEmpty(m_functionName))
        {
            (m_target != null ? m_target : gameObject).SendMessage(m_functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
