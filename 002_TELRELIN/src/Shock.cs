using UnityEngine;

/// <summary>
/// A short shake of localPosition, on a tap or on Play(), scaled by fMult. At its end the object is
/// back in place and m_functionName is sent to m_Target. m_bStopWorking turns it off.
/// </summary>
public class Shock : MonoBehaviour
{
    public GameObject m_Target;
    public string m_functionName = string.Empty;
    public float fMult = 1f;
    public bool m_bStopWorking;
    private const float m_fTime = 0.3f;     //震动时间
    private const float m_fRange = 8f;      //震动幅度

    private bool m_bPlaying;
    private float m_fStartTime;
    private Vector3 m_vOrigin;

    void OnClick()
    {
        Play();
    }

    public void Play()
    {
        if (m_bStopWorking)
        {
            return;
        }
        if (!m_bPlaying)
        {
            m_vOrigin = transform.localPosition;
        }
        m_bPlaying = true;
        m_fStartTime = Time.time;
    }

    void Update()
    {
        if (!m_bPlaying)
        {
            return;
        }
        float fPass = Time.time - m_fStartTime;
        if (fPass < m_fTime)
        {
            // Swings about 4 times, fading out toward the end.
            float fAmp = m_fRange * fMult * (1f - fPass / m_fTime);
            float fAngle = fPass / m_fTime * 8f * Mathf.PI;
            transform.localPosition = m_vOrigin + new Vector3(Mathf.Sin(fAngle) * fAmp, Mathf.Cos(fAngle * 1.5f) * fAmp * 0.5f, 0f);
            return;
        }
        transform.localPosition = m_vOrigin;
        m_bPlaying = false;
        if (!string.IsNullOrEmpty(m_functionName))
        {
            (m_Target != null ? m_Target : gameObject).SendMessage(m_functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
