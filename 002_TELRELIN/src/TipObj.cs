using UnityEngine;

/// <summary>
/// Number badge on a button. The owner hides it; SetNum with bShow also shows it.
/// </summary>
public class TipObj : MonoBehaviour
{
    public UILabel m_Num;

    public void SetNum(int nNum, bool bShow = false)
    {
        m_Num.text = nNum.ToString();
        if (bShow)
        {
            gameObject.SetActive(true);
        }
    }
}
