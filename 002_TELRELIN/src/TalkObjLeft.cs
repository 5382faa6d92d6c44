using System;
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Chat bubble on the left side: head of the speaker's hero, name, time and text.
/// </summary>
public class TalkObjLeft : MonoBehaviour
{
    public UISprite m_Head;
    public UILabel m_Name;
    public UILabel m_Time;
    public UILabel m_Comment;

    public void SetData(TalkData Data)
    {
        m_Name.text = Data.pName;
        m_Comment.text = Data.pComment;
        m_Time.text = new DateTime(Data.lTimeTick).ToString("HH:mm");
        // An unknown hero ID keeps the prefab's head.
        _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(Data.pHeadIcon);
        if (Hero != null)
        {
            m_Head.SetIconEx(Hero.pHeroShowSprite + "s", Hero.pHeroShowAtlas, "OOMDATA/ROLE/");
        }
    }
}
