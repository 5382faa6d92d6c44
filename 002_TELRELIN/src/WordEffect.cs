/*
 * Shows a floating "+text" popup. Word loads the WordEffect prefab, parents it under the main
 * screen at a given local position and calls SetData. SetData starts the position tween and two
 * fade tweens, all with one duration. When the icon fade finishes, Destroy stops the tweens and
 * removes the object.
 */
using UnityEngine;
using TELRELIN.GameData;

public class WordEffect : MonoBehaviour
{
    public UILabel m_Point;
    public TweenPositionEx m_TweenPos;
    public TweenAlpha m_TweenAlphaIcon;
    public TweenAlpha m_TweenAlphaWord;

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetData(string pText, float fDuration = 1f)
    {
        NGUITools.SetActive(this.gameObject, true);
        // The "+" is added here, so callers pass only the number.
        m_Point.text = "+" + pText;
        m_TweenPos.duration = fDuration;
        m_TweenPos.Play(true);
        m_TweenAlphaIcon.duration = fDuration;
        m_TweenAlphaWord.duration = fDuration;

        // Only the icon fade names Destroy, so its duration decides when the popup is removed.
        m_TweenAlphaIcon.callWhenFinished = "Destroy";
        m_TweenAlphaIcon.Play(true);
        m_TweenAlphaWord.Play(true);
    }

    void Destroy()
    {
        m_TweenPos.enabled = false;
        m_TweenAlphaIcon.enabled = false;
        m_TweenAlphaWord.enabled = false;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}

public class Word
{
    public WordEffect m_Word;
    public Word(string pText, Vector3 Position, float fDuration = 1f)
    {
        m_Word = GData.dataLoadManager.LoadObject("WordEffect", "OOMGUI/AddStarWnd/").GetComponent<WordEffect>();
        m_Word.gameObject.transform.parent = MainScreenEx.m_MainScreenEx.transform;
        m_Word.gameObject.transform.localPosition = Position;
        m_Word.SetData(pText, fDuration);
    }
}
