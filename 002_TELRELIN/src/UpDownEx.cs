using UnityEngine;

/// <summary>
/// Like UpDown, but bounces m_nTimes times, each bounce half as high as the one before, like a
/// landing. Play(true) starts upward, Play(false) downward. At the end the object is back in place
/// and m_functionName is sent to m_target.
/// </summary>
public class UpDownEx : MonoBehaviour
{
    public float m_fHeight = 20f;
    public int m_nTimes = 3;
    public float duration = 0.6f;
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
        int nTimes = m_nTimes > 0 ? m_nTimes : 1;
        float fFactor = duration > 0f ? (Time.time - m_fStartTime) / duration * nTimes : nTimes;
        if (fFactor < nTimes)
        {
            int nBounce = (int)fFactor;
            float fHeight = m_fHeight / (1 << nBounce);
            transform.localPosition = m_vOrigin + new Vector3(0f, m_fDir * fHeight * Mathf.Sin((fFactor - nBounce) * Mathf.PI), 0f);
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
