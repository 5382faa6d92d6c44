using System.Collections;
using UnityEngine;

/// <summary>
/// The forging effect shown over the equipment window; it removes itself once played.
/// </summary>
public class MoldAni : MonoBehaviour
{
    private const float m_fTime = 1.5f;    //播放时间

    IEnumerator Start()
    {
        yield return new WaitForSeconds(m_fTime);
        Destroy(gameObject);
    }
}
