using System.Linq;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

public class TutorialTests : ClientRun
{
    [Fact]
    public void TheFirstBattlesTutorialEndsWithItsFlagAndTheNextBattleShowsTheNext()
    {
        const string ex = "GUICamera/Panel/MainScreenEx(Clone)";
        const string tutorial = ex + "/TutorialWndEx(Clone)";
        string[] login = LoggedIn();
        string[] battle = { "click " + Main + "/m_StageBtn", Until("StageObj(Clone)"), "click " + ex + "/StageWnd(Clone)/m_StageArea/StageObj(Clone)", "wait 20",
            "click " + ex + "/StageWnd(Clone)/m_SelectFriendWnd/m_GoBattleBtn", Until(tutorial + "/m_MainTip"), "show" };
        string mask = "click " + tutorial + "/m_MaskBox", box = "click " + tutorial + "/m_ClickBox";
        // A tap on the highlighted control goes through to it: the first hero, the stage window's return, the magic door, the summon.
        string first = Run(login.Concat(battle).ToArray(), mask, "wait 2", mask, "wait 2", mask, "wait 2", mask, "wait 2", box, "wait 2", mask, "wait 2", "show",
            "click " + ex + "/BattleWnd(Clone)/m_LeaveBattleBtn", Until("BattleResultWnd(Clone)/m_Btn"), "click " + ex + "/BattleResultWnd(Clone)/m_Btn", Until("StageWnd(Clone)"),
            mask, "wait 5", box, Until(Main), box, Until("MagicDoorWnd(Clone)"), box, Until("NewGetHero(Clone)"), "show");
        string[] shows = first.Split("EffectCamera");
        Assert.Contains(tutorial + "/m_MainTip label=\"Tutorial 16 step 1\"", shows[0]);
        // The last step in the battle waits for a tap after it, on the stage window.
        Assert.Contains(tutorial + "/m_MainTip label=\"Tutorial 16 step 7\"", shows[1]);
        Assert.Contains(ex + "/BattleWnd(Clone)/m_HeroObjBar/m_heroObjList0/m_BattleTimesLabel label=\"0\"", shows[1]);
        Assert.Contains(ex + "/MagicDoorWnd(Clone)/NewGetHero(Clone)/m_HeroName label=\"Hero 8\"", shows[2]);
        Assert.DoesNotContain(tutorial, shows[2]);
        // The stand-in kept the flags the tutorial sent: the next log-in's battle shows the next tutorial.
        string next = Run(login, battle);
        Assert.Contains(tutorial + "/m_MainTip label=\"Tutorial 21 step 1\"", next);
    }

    [Fact]
    public void TheSecondBattlesKillStartsTheTutorialToTheThirdBattleWhoseTutorialEndsWithItsFlag()
    {
        const string ex = "GUICamera/Panel/MainScreenEx(Clone)";
        const string tutorial = ex + "/TutorialWndEx(Clone)", bar = ex + "/BattleWnd(Clone)/m_HeroObjBar/";
        // The first battle's tutorial is done.
        string[] login = LoggedIn(p => p["SelfData"]["uFlag"] = C2M_ModifyFlag.FLAG_TUTORIAL2);
        string[] battle = { "click " + Main + "/m_StageBtn", Until("StageObj(Clone)"), "click " + ex + "/StageWnd(Clone)/m_StageArea/StageObj(Clone)", "wait 20",
            "click " + ex + "/StageWnd(Clone)/m_SelectFriendWnd/m_GoBattleBtn", "wait 30", "show" };
        string mask = "click " + tutorial + "/m_MaskBox", box = "click " + tutorial + "/m_ClickBox", result = "click " + ex + "/BattleResultWnd(Clone)/m_Btn";
        string third = Run(login.Concat(battle).ToArray(),
            // Tutorial 21 ends on the god; the heroes sent once ready kill the stage's monster, and its faith starts tutorial 30.
            mask, "wait 2", box, "wait 2", mask, Until(bar + "m_heroObjList0/par0007_1(Clone)"), "click " + bar + "m_heroObjList0", "click " + bar + "m_heroObjList1",
            Until("Tutorial 30 step 1"), Until("BattleResultWnd(Clone)/m_Btn"), result, Until("StageWnd(Clone)"),
            // Tutorial 30 puts a gear on a hero and leads, with the helper, to its third stage.
            mask, "wait 5", box, Until(Main), box, Until("MoldWnd(Clone)"), "wait 10", box, "wait 5", box, "wait 5", mask, "wait 5", box, "wait 10", box, Until(Main),
            box, Until("StageWnd(Clone)"), "wait 5", box, "wait 20", box, "wait 5", box, Until(tutorial + "/m_MainTip"), "show",
            // Tutorial 24 waits out the stage's time and sends its flag from the stage window.
            mask, "wait 2", mask, Until("BattleResultWnd(Clone)/m_Btn"), result, Until("TipWnd(Clone)/m_NoBtn"), "click " + ex + "/TipWnd(Clone)/m_NoBtn",
            Until("StageWnd(Clone)"), mask, "wait 5");
        string[] shows = third.Split("EffectCamera");
        Assert.Contains(tutorial + "/m_MainTip label=\"Tutorial 21 step 1\"", shows[0]);
        Assert.Contains(tutorial + "/m_MainTip label=\"Tutorial 24 step 1\"", shows[1]);
        Assert.Contains(ex + "/BattleWnd(Clone)/m_MinLimitTimeLabel label=\"Text 5705\"", shows[1]);
        // The stand-in kept the flag: the next log-in's battle shows no tutorial.
        string next = Run(login, battle);
        Assert.Contains(ex + "/BattleWnd(Clone)", next);
        Assert.DoesNotContain(tutorial, next);
    }
}
