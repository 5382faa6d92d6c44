using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the item just won on the treasure wheel: pops up, holds, then sends m_functionName to
/// m_Target and destroys itself.
/// </summary>
public class GetItemAni : MonoBehaviour
{
    public GameObject m_Target;
    public string m_functionName = string.Empty;
    public UILabel m_RuneName;      //物品名
    public GameObject m_Icon;       //图标
    public GameObject m_In;         //品阶框
    public UISprite m_Title;        //标题

    public void Play()
    {
        StopAllCoroutines();
        StartCoroutine(Show());
    }

    /// <summary>
    /// Grows from 0 to full size in 0.3 s, then holds for 1.2 s.
    /// </summary>
    private IEnumerator Show()
    {
        float fStartTime = Time.time;
        float fFactor = 0f;
        while (fFactor < 1f)
        {
            fFactor = System.Math.Min((Time.time - fStartTime) / 0.3f, 1f);
            transform.localScale = new Vector3(fFactor, fFactor, 1);
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(1.2f);
        if (!string.IsNullOrEmpty(m_functionName) && m_Target != null)
        {
            m_Target.SendMessage(m_functionName, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject);
    }
}
