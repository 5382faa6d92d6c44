/*
 * Drives the client through the stage, activity, story-stage and PvP screens by typing click, wait
 * and show lines, then checks the printed object tree for paths, labels and sprites. Each test
 * first edits the player JSON through LoggedIn, replacing reply fields under Replies or SelfData,
 * so the server answers with just the data that screen needs. The path constants build on one
 * another from the main-screen panel. The step arrays OpenStage, GoBattle and OpenPvp are joined
 * in order by Then, so a test reads as a sequence of screens.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

/// <summary>
/// Deriving from ClientRun gives each test its own device folder, free ports and client process,
/// and its constructor copies the Resources before a test body runs.
/// </summary>
public class BattleTests : ClientRun
{
    /// <summary>
    /// Every window path below starts from this one, and assertions match these strings exactly, so
    /// the (Clone) suffixes must stay as printed.
    /// </summary>
    const string Ex = "GUICamera/Panel/MainScreenEx(Clone)";
    const string Stage = Ex + "/StageWnd(Clone)";
    const string Battle = Ex + "/BattleWnd(Clone)";
    const string Pvp = Ex + "/PvpBattleWnd(Clone)";
    /// <summary>
    /// The waits after clicks let a window open before the next line clicks a path inside it.
    /// </summary>
    static readonly string[] OpenStage = { "click " + Main + "/m_StageBtn", "wait 30" };
    /// <summary>
    /// Picks a stage, which opens the friend-select window, then presses its go button.
    /// </summary>
    static readonly string[] GoBattle = { "click " + Stage + "/m_StageArea/StageObj(Clone)", "wait 20", "click " + Stage + "/m_SelectFriendWnd/m_GoBattleBtn" };
    static readonly string[] OpenPvp = { "click " + Main + "/m_GodDoorBtn", "wait 20", "click " + Ex + "/GodDoorWnd(Clone)/m_PvpBtn", "wait 20",
        "click " + Ex + "/GodDoorWnd(Clone)/PvpWnd(Clone)/m_PvpBtn", "wait 30" };

    /// <summary>
    /// Joins step arrays end to end in argument order; Then(OpenStage, GoBattle) gives the two
    /// OpenStage lines followed by the three GoBattle lines.
    /// </summary>
    static string[] Then(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

    // The battle tutorials are done.
    static void TutorialsDone(JObject p) { p["SelfData"]["uFlag"] = C2M_ModifyFlag.FLAG_TUTORIAL2 | C2M_ModifyFlag.FLAG_TUTORIAL4 | C2M_ModifyFlag.FLAG_TUTORIAL5; }

    [Fact]
    public void TheStageButtonOpensTheStagesWithTheFirstSelected()
    {
        // Stage 1-1 was cleared with two stars; the team panel shows the battle team.
        string screen = Run(LoggedIn(p => p["Replies"]["C2M_RequestStageData"]["M2C_StageData"]["StageData"] = JArray.Parse("[{ \"uStageID\": 1101, \"cRate\": 2 }]")),
            Then(OpenStage, new[] { "click " + Stage + "/m_TeamBtn", "wait 5", "show" }));
        Assert.Contains(Stage + "/m_StageArea/StageObj(Clone)[1]/m_StageName label=\"Stage 1-1\"", screen);
        Assert.Contains(Stage + "/m_StageArea/StageObj(Clone)[1]/m_SelectShow", screen);
        Assert.Contains(Stage + "/m_RewardGold label=\"510\"", screen);
        // The star rows are checked both ways, so a screen that shows every row or none fails one
        // of these two asserts.
        Assert.Contains(Stage + "/m_StageArea/StageObj(Clone)[1]/m_Star/m_StarList1", screen);
        Assert.DoesNotContain(Stage + "/m_StageArea/StageObj(Clone)[1]/m_Star/m_StarList2", screen);
        // The rank sprite is only printed because the team button was clicked before the show.
        Assert.Contains(Stage + "/m_Team/m_OnBattleTeam/m_BattleTeam0/m_HeroRank sprite=\"IRONRankLvBox\"", screen);
    }

    [Fact]
    public void APickedHelperJoinsTheBattle()
    {
        string screen = Run(LoggedIn(p =>
        {
            TutorialsDone(p);
            // FriendHeroDatas becomes one friend with hero 11008, and the list entry 0-Friend is
            // clicked to pick it before going to battle.
            p["Replies"]["C2M_RequestFriendData"]["M2C_LoadFriendHeroData"]["FriendHeroDatas"] = JArray.Parse(
                "[{ \"pInviteID\": \"20002\", \"pFriendName\": \"Bea\", \"cFriendType\": 0, \"HeroData\": { \"uID\": 11008, \"uLv\": 3, \"uNum\": 2, " +
                "\"pEquips\": \"0-0-0\", \"pRunes\": \"0-0-0\", \"pFruit\": \"0-0-0\" } }]");
        }), Then(OpenStage, new[] { "click " + Stage + "/m_StageArea/StageObj(Clone)", "wait 20",
            "click " + Stage + "/m_SelectFriendWnd/m_ObjList/0-Friend", "wait 5", "click " + Stage + "/m_SelectFriendWnd/m_GoBattleBtn", "wait 30", "show" }));
        // The helper's head sits in slot 8 of the hero bar, while the player's hero 11001 stays in
        // slot 0.
        Assert.Contains(Battle + "/m_HeroObjBar/m_heroObjList8/m_Head sprite=\"h11008s\"", screen);
        Assert.Contains(Battle + "/m_HeroObjBar/m_heroObjList0/m_Head sprite=\"h11001s\"", screen);
        // No battle tutorial outside the tutorial battles.
        Assert.DoesNotContain("BattleTutorialWnd", screen);
    }

    [Fact]
    public void SendingBothHeroesWinsTheFirstStage()
    {
        string[] send = { "click " + Battle + "/m_HeroObjBar/m_heroObjList0", "click " + Battle + "/m_HeroObjBar/m_heroObjList1", "wait 20" };
        // The test waits 150 after entering, then sends both heroes in four rounds, then waits 330
        // before the show, so the end picture and the result window are both up when it prints.
        string screen = Run(LoggedIn(TutorialsDone), Then(OpenStage, GoBattle, new[] { "wait 150" }, send, send, send, send, new[] { "wait 330", "show" }));
        Assert.Contains(Battle + "/m_EndPic sprite=\"EndBattle-Perfect\"", screen);
        Assert.Contains(Ex + "/BattleResultWnd(Clone)/m_Title sprite=\"Result-WinTitle\"", screen);
        Assert.Contains(Ex + "/BattleResultWnd(Clone)/m_Star2", screen);
    }

    [Fact]
    public void TheActivityWindowSellsTriesAndABattleThereReturnsToIt()
    {
        const string Act = Ex + "/ActivityStageWnd(Clone)";
        string screen = Run(LoggedIn(p =>
            {
                TutorialsDone(p);
                // A battle count of 3 fills the stage's tries, so clicking the stage brings the
                // buy prompt that TipWnd's yes accepts.
                p["Replies"]["C2M_RequestStageData"]["M2C_StageData"]["StageData"] = JArray.Parse("[{ \"uStageID\": 2101, \"cRate\": 1, \"cBattleNum\": 3 }]");
            }), "click " + Main + "/m_ActivityStageBtn", "wait 30", "show",
            "click " + Act + "/m_StageArea/StageObj(Clone)", "wait 5", "click " + Ex + "/TipWnd(Clone)/m_YesBtn", "wait 20", "show",
            "click " + Act + "/m_StageArea/StageObj(Clone)", "wait 20", "click " + Act + "/m_SelectFriendWnd/m_GoBattleBtn", "wait 30",
            "click " + Battle + "/m_LeaveBattleBtn", "wait 30", "click " + Ex + "/BattleResultWnd(Clone)/m_Btn", "wait 30", "show");
        // The output is split at each EffectCamera mention, and the pieces are checked in order
        // against the three shows.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Act + "/m_BtnArea/BtnObj(Clone)/m_BtnName label=\"Event 1\"", shows[0]);
        Assert.Contains(Act + "/m_StageName label=\"Event 1\"", shows[0]);
        Assert.Contains(Act + "/m_BattleTimes label=\"3/3\"", shows[0]);
        // After buying, the count drops from 3/3 to 0/3.
        Assert.Contains(Act + "/m_BattleTimes label=\"0/3\"", shows[1]);
        Assert.Contains(Act + "/m_StageName label=\"Event 1\"", shows[2]);
        // Leaving the battle lands on the activity window, and the ordinary stage window never
        // appears.
        Assert.DoesNotContain(Stage, shows[2]);
    }

    [Fact]
    public void BuyingBattlesAtTheDailyLimitOfAStoryStage()
    {
        const string Story = Ex + "/HeroStoryStageWnd(Clone)";
        string screen = Run(LoggedIn(p =>
            {
                p["Replies"]["C2M_RequestStageData"]["M2C_StageData"]["StageData"] = JArray.Parse("[{ \"uStageID\": 3101, \"cRate\": 1, \"cBattleNum\": 2 }]");
                // The M2C_ChangePoint property is inserted ahead of the property already listed
                // for C2M_BuyStageBattleTimes, so it comes first in that reply object.
                p["Replies"]["C2M_BuyStageBattleTimes"].First.AddBeforeSelf(new JProperty("M2C_ChangePoint", JObject.Parse("{ \"nPoint\": 90, \"nFreePoint\": 0 }")));
            }),
            "click " + Main + "/m_HeroBtn", "wait 20", "click " + Ex + "/SelectHeroWnd(Clone)/m_ObjList/000000001-1", "wait 20",
            "click " + Ex + "/CharacterWnd(Clone)/m_HeroStoryWnd/m_DoorObj", "wait 100",
            "click " + Story + "/m_StageArea/StageObj(Clone)", "wait 5", "click " + Ex + "/TipWnd(Clone)/m_YesBtn", "wait 20", "show");
        Assert.Contains(Story + "/m_BattleTimes label=\"0/2\"", screen);
        Assert.Contains(Story + "/m_StarPoint label=\"90\"", screen);
        // The click on a stage at its limit opened the buy prompt, not the friend-select window.
        Assert.DoesNotContain(Story + "/m_SelectFriendWnd", screen);
        // The window hides the stars, cleared or not.
        Assert.DoesNotContain(Story + "/m_StageArea/StageObj(Clone)/m_Star", screen);
    }

    [Fact]
    public void ChallengingAnOpponentPagedToAndLeavingReturnsToThePvpWindow()
    {
        string screen = Run(LoggedIn(TutorialsDone), Then(OpenPvp, new[] { "click " + Pvp + "/ChangePageToRight", "wait 15", "show",
            "click " + Pvp + "/m_HeroObjList1", "wait 30", "show", "click " + Battle + "/m_LeaveBattleBtn", "wait 30", "show" }));
        Assert.Contains(Pvp + "/m_PvpOppName label=\"Cade\"", screen);
        Assert.Contains(Battle + "/m_LeaveBattleBtn", screen);
        // This keeps everything from the last battle-window path onward, which covers the show
        // printed after leaving, so Dorn and slot 2's god picture are checked only after the
        // challenge.
        string after = screen.Substring(screen.LastIndexOf(Battle));
        Assert.Contains(Pvp + "/m_PvpOppName label=\"Dorn\"", after);
        Assert.Contains(Pvp + "/m_HeroObjList2/m_GodPic", after);
    }

    [Fact]
    public void BuyingFromThePvpShopShowsTheItemAndSpendsPoints()
    {
        // The shop's second row sells a Relic for 200 points.
        string screen = Run(LoggedIn(), Then(OpenPvp, new[] { "click " + Pvp + "/m_PvpShopBtn", "wait 30",
            "click " + Pvp + "/PvpShopWnd(Clone)/m_ItemList/PvpShopObj(Clone)[2]/m_SelectBtn", "wait 20", "show", "click " + Pvp + "/PvpShopWnd(Clone)/ReturnBtn", "wait 5", "show" }));
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Pvp + "/PvpShopWnd(Clone)/m_ResultWnd/m_ItemList/ItemObjInUseItemResultWnd(Clone)/m_ResultName label=\"Relic\"", shows[0]);
        // The points label is checked in the same show as the bought item.
        Assert.Contains(Pvp + "/PvpShopWnd(Clone)/m_PvpPoint label=\"100\"", shows[0]);
        // The shop closes back to the PvP window.
        Assert.DoesNotContain("PvpShopWnd(Clone)", shows[1]);
        // The opponent name being printed again shows the return button revealed the PvP window.
        Assert.Contains(Pvp + "/m_PvpOppName", shows[1]);
    }

    [Fact]
    public void TheRankButtonListsPlayersByRank()
    {
        string screen = Run(LoggedIn(), Then(OpenPvp, new[] { "click " + Pvp + "/m_RankBtn", "wait 30", "show" }));
        Assert.Contains(Pvp + "/RankWnd(Clone)/m_List/000000001/m_PlayerName label=\"Finn\"", screen);
        // The rank list rows are named by a nine-digit number, so 000000001 and 000000003 are the
        // first and third rows by that key.
        Assert.Contains(Pvp + "/RankWnd(Clone)/m_List/000000003/m_PvpPoint label=\"120\"", screen);
    }
}
