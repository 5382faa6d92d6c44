using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the rune(s) just found: Play pops up the single rune (m_OneShow, m_Icon, m_RuneName),
/// PlayX10 pops up the ten slots one after another. After a short hold m_Do is called; the caller
/// destroys this object.
/// </summary>
public class RuneAni : MonoBehaviour
{
    public delegate void AniOver();

    public GameObject m_Target;
    public UILabel m_RuneName;                                      //符文名
    public GameObject m_Icon;                                       //品阶框
    public ItemBox m_OneShow;                                       //单次显示
    public List<ItemBox> m_TenShowList = new List<ItemBox>();       //十连显示
    public AniOver m_Do;                                            //结束回调

    public void Play()
    {
        foreach (ItemBox box in m_TenShowList)
        {
            box.gameObject.SetActive(false);
        }
        m_OneShow.gameObject.SetActive(true);
        m_Icon.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Show(new List<Transform> { m_OneShow.transform, m_Icon.transform }, 0f));
    }

    public void PlayX10()
    {
        m_OneShow.gameObject.SetActive(false);
        m_Icon.SetActive(false);
        // Slots the caller has hidden stay hidden.
        List<Transform> list = new List<Transform>();
        foreach (ItemBox box in m_TenShowList)
        {
            if (box.gameObject.activeSelf)
            {
                list.Add(box.transform);
            }
        }
        StopAllCoroutines();
        StartCoroutine(Show(list, 0.1f));
    }

    /// <summary>
    /// Each object grows from 0 to full size in 0.2 s, the next one starting fDelay later; then a
    /// 1 s hold before m_Do.
    /// </summary>
    private IEnumerator Show(List<Transform> list, float fDelay)
    {
        foreach (Transform t in list)
        {
            t.localScale = new Vector3(0, 0, 1);
        }
        float fStartTime = Time.time;
        float fEndTime = 0.2f + fDelay * list.Count;
        while (Time.time - fStartTime < fEndTime)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                float fFactor = System.Math.Min(System.Math.Max((Time.time - fStartTime - fDelay * i) / 0.2f, 0f), 1f);
                list[i].localScale = new Vector3(fFactor, fFactor, 1);
            }
            yield return new WaitForEndOfFrame();
        }
        foreach (Transform t in list)
        {
            t.localScale = Vector3.one;
        }
        yield return new WaitForSeconds(1f);
        if (m_Do != null)
        {
            m_Do();
        }
    }
}
