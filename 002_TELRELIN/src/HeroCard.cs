/*
 * Represents one hero card on the magic door window. Start wires a click on the card to that
 * window's MoveCard; the other methods adjust the card's position tween, hide the card or turn its
 * collider back on.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.GameData;

public class HeroCard : MonoBehaviour
{
    public List<UISprite> m_Star = new List<UISprite>();
    public Vector3 m_StarPos;
    public Vector3 m_EndPos;
    public UISprite m_Face;
    public _HERODATA_ HeroData;
    public MagicDoorWnd m_MagicDoorWnd;
    public UILabel m_HeroName;
    // Use this for initialization


    void Start()
    {
        // Start must set this before MoveHight runs, because MoveHight calls SetResultData and
        // AllShow through it.
        m_MagicDoorWnd = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd;
        UIEventListener.Get(this.gameObject).onClick += m_MagicDoorWnd.MoveCard;
    }
    // Update is called once per frame
    void Update()
    {

    }
    void MoveHight()
    {
        // Both ends of the tween move up by 15 on z, so a path from z 0 to 0 becomes 15 to 15, and
        // each further call adds another 15.
        GetComponent<TweenPositionEx>().m_from.z += 15;
        GetComponent<TweenPositionEx>().m_to.z += 15;
        GetComponent<TweenPositionEx>().m_target = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.gameObject;
        GetComponent<TweenPositionEx>().m_functionName = "";
        if (m_MagicDoorWnd.SetResultData(HeroData))
            m_MagicDoorWnd.AllShow();
    }

    void SetActive()
    {
        this.gameObject.SetActive(false);
    }

    void OnColider()
    {
        GetComponent<BoxCollider>().enabled = true;
    }
}
