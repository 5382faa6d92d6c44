using UnityEngine;

public class HeroTalkWndCreator
{
    /// <summary>
    /// Builds the talk window in front of Parent and starts talk group uTalkID. bInBattle marks a
    /// talk inside a paused battle, which resumes it at the end.
    /// </summary>
    public static void CreateHeroTalkWnd(uint uTalkID, HeroTalkWnd.ReturnType t_ReturnType, GameObject Parent, bool bInBattle, uint uStageID)
    {
        HeroTalkWnd Wnd = GData.dataLoadManager.LoadObject("HeroTalkWnd", "OOMGUI/TalkWnd/").GetComponent<HeroTalkWnd>();
        Wnd.transform.parent = Parent.transform;
        // z -1500 keeps the talk in front of the window it covers.
        Wnd.transform.localPosition = new Vector3(0, 0, -1500);
        NGUITools.SetActive(Wnd.gameObject, true);
        Wnd.Init(uTalkID, t_ReturnType, bInBattle, uStageID);
    }
}
