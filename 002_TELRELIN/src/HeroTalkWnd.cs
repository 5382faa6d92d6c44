using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Story talk: the lines of one talk group, one per tap, each with the speaker's face on its side.
/// After the last line the window goes where its return type says and removes itself.
/// </summary>
public class HeroTalkWnd : MonoBehaviour
{
    public enum ReturnType : byte
    {
        EVENT,      //战斗中的剧情，结束后继续战斗
        NORMAL,     //普通关卡
        ACTIVITY,   //活动关卡
        HERO,       //英雄传关卡
    }

    public UISprite m_LeftFace;
    public UISprite m_RightFace;
    public UILabel m_Name;
    public UILabel m_Talk;
    public GameObject m_NextBtn;        //点击区（全屏）

    private _TALKGROUP_ m_TalkData;
    private ReturnType m_ReturnType;
    private bool m_bInBattle;
    private uint m_uStageID;
    private int m_nIndex;

    public void Init(uint uTalkID, ReturnType t_ReturnType, bool bInBattle, uint uStageID)
    {
        m_TalkData = _GAMEDATA_<uint, _TALKGROUP_>.GetData(uTalkID);
        m_ReturnType = t_ReturnType;
        m_bInBattle = bInBattle;
        m_uStageID = uStageID;
        m_nIndex = 0;
        UIEventListener.Get(m_NextBtn).onClick = Next;
        ShowLine();
    }

    /// <summary>
    /// Position 1 puts the speaker on the left, anything else on the right.
    /// </summary>
    void ShowLine()
    {
        if (m_TalkData == null || m_nIndex >= m_TalkData.pTalk.Count)
        {
            End();
            return;
        }
        bool bLeft = m_TalkData.cPos[m_nIndex] == 1;
        UISprite Face = bLeft ? m_LeftFace : m_RightFace;
        m_LeftFace.gameObject.SetActive(bLeft);
        m_RightFace.gameObject.SetActive(!bLeft);
        _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TalkData.uHeroID[m_nIndex]);
        if (Hero != null)
        {
            Face.SetIconEx(Hero.pHeroShowSprite + "f", Hero.pOnlyForBigFace, "OOMDATA/ROLE/");
            m_Name.text = Hero.pName;
        }
        else
        {
            Face.gameObject.SetActive(false);
            m_Name.text = string.Empty;
        }
        m_Talk.text = m_TalkData.pTalk[m_nIndex];
    }

    void Next(GameObject Obj)
    {
        ++m_nIndex;
        ShowLine();
    }

    void End()
    {
        UIEventListener.Get(m_NextBtn).onClick = null;
        switch (m_ReturnType)
        {
            case ReturnType.EVENT:
                // The battle was paused with its cooldowns when the talk began; both switch back.
                if (m_bInBattle && MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
                {
                    MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
                    MainScreenEx.m_MainScreenEx.m_BattleWnd.m_HeroObjBar.PauseAllCDTiming();
                }
                break;
            case ReturnType.NORMAL:
                MainScreenEx.m_MainScreenEx.OpenStageWnd();
                break;
            case ReturnType.ACTIVITY:
                MainScreenEx.m_MainScreenEx.OpenActivityStageWnd(m_uStageID);
                break;
            case ReturnType.HERO:
                MainScreenEx.m_MainScreenEx.OpenHeroStoryStageWnd(GData.PlayerParams.m_uHeroStageID, m_uStageID);
                break;
        }
        Destroy(gameObject);
    }
}
