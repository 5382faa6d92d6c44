/*
 * Runs the client through scripted UI sessions for friends, quests, the god house, chat, settings
 * and notices, then checks text dumps of the screen. Each test can give LoggedIn an action that
 * edits a JSON object, whose Replies map a request name to a reply message name and its fields.
 * Run gets that object plus a list of steps such as click, type, wait and show. The returned text
 * is split on EffectCamera to separate the output of successive show steps, so shows[0] holds the
 * first dump. Player, Reply, Friends, Conditions and OwnsGod102 build or patch those replies.
 */
using System;
using Newtonsoft.Json.Linq;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Xunit;

public class SocialTests : ClientRun
{
    /// <summary>
    /// These are the scene paths of the friend window and the tip window. Assertions look for a
    /// path followed by a node's label, sprite or input text.
    /// </summary>
    const string Friend = "GUICamera/Panel/MainScreenEx(Clone)/FriendWnd(Clone)";
    const string Tip = "GUICamera/Panel/MainScreenEx(Clone)/TipWnd(Clone)";

    /// <summary>
    /// Builds one friend record in which type becomes cFriendType. The tests below treat 1 as an
    /// invite awaiting this player, 2 as one awaiting the other player, 3 as a random suggestion,
    /// and 0 as an ordinary friend. The hero always has level 7 and the same equipment, rune and
    /// fruit strings.
    /// </summary>
    static JObject Player(string id, string name, int type, int heroId)
    {
        return JObject.Parse("{ \"pInviteID\": \"" + id + "\", \"pFriendName\": \"" + name + "\", \"cFriendType\": " + type
            + ", \"HeroData\": { \"uID\": " + heroId + ", \"uLv\": 7, \"uNum\": 2, \"pEquips\": \"0-0-0\", \"pRunes\": \"0-0-0\", \"pFruit\": \"0-0-0\" } }");
    }

    static void Reply(JObject p, string request, string reply, object fields)
    {
        // Replaces any reply already set for request with a single reply message whose fields are
        // serialized from the given object.
        p["Replies"][request] = new JObject(new JProperty(reply, JObject.FromObject(fields)));
    }

    /// <summary>
    /// The friends the server lists when the window opens (C2M_UpdateFriendData).
    /// </summary>
    static Action<JObject> Friends(params JObject[] friends)
    {
        // The given records become FriendDatas; with no arguments the list is empty.
        return p => Reply(p, "C2M_UpdateFriendData", "M2C_UpdateFriendData", new { FriendDatas = friends });
    }

    static Action<JObject> FriendWithMap()
    {
        // Adds friend Bea together with her land and patrol team. The patrol hero has uID 11010,
        // which the map view shows as a body sprite starting with h11010, and the land carries the
        // on-battle-land flag.
        return p =>
        {
            Friends(Player("20002", "Bea", 0, 11008))(p);
            Reply(p, "C2M_RequestFriendLandAndPatrolTeamData", "M2C_RequestFriendLandAndPatrolTeamData", new
            {
                Land = new { uGodHouseID = 2, cRank = 1, uFlag = DB_GODHOUSE_DATA.FLAG_ONBATTLE_LAND, uLv = 3 },
                PatrolTeam = new[] { Player("20002", "Bea", 0, 11010)["HeroData"] }
            });
        };
    }

    [Fact]
    public void TappingAPatrolHeroWithoutAPRecoversIt()
    {
        // Overwrites lAdvantureAP of the third entry in the hero data reply. The first show then
        // has the NoAP tip and the AP0 badge; after the click, the tip is empty and the badge
        // reads AP1. The Until step is given the same body sprite text that the last show is
        // checked for.
        string screen = Run(LoggedIn(p => p["Replies"]["C2M_RequestHeroData"]["M2C_HeroData"]["HeroAdvantureData"][2]["lAdvantureAP"] = 1000000000000000L),
            "wait 5", "show", "click GUICamera/Panel/MainScreenEx(Clone)/AdvantureArea/AdvantureHero(Clone)/m_Body",
            Until("AdvantureHero(Clone)/m_Body sprite=\"h11006a"), "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains("AdvantureHero(Clone)/m_Tip sprite=\"NoAP\"", shows[0]);
        Assert.Contains("AdvantureHero(Clone)/m_Tip sprite=\"\"", shows[1]);
        Assert.Contains("AdvantureHero(Clone)/m_Body sprite=\"h11006a", shows[1]);
        // Its patrol slot's badge follows.
        Assert.Contains(Main + "/m_PatrolTeam0/m_AdvantureAp sprite=\"AP0\"", shows[0]);
        Assert.Contains(Main + "/m_PatrolTeam0/m_AdvantureAp sprite=\"AP1\"", shows[1]);
    }

    [Fact]
    public void FriendWindowListsFriends()
    {
        string screen = Run(LoggedIn(Friends(Player("20002", "Bea", 0, 11008))),
            "click " + Main + "/m_FriendBtn", "wait 30", "show");
        Assert.Contains(Friend + "/m_ObjList/HeroObj(Clone)/m_FriendName label=\"Bea\"", screen);
        // With one friend listed, the count reads 1 of 40.
        Assert.Contains(Friend + "/m_FriendNum label=\"1/40\"", screen);
    }

    [Fact]
    public void TappingAFriendShowsTheirLandAndPatrol()
    {
        // Opening the window and then tapping its only list entry leads to the land and patrol
        // view that FriendWithMap's reply fills.
        string screen = Run(LoggedIn(FriendWithMap()),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/m_ObjList/HeroObj(Clone)", "wait 30", "show");
        Assert.Contains(Friend + "/m_FriendMapShow/m_FriendName label=\"Bea\"", screen);
        Assert.Contains(Friend + "/m_FriendMapShow/m_Map sprite=\"c20003l\"", screen);
        Assert.Contains(Friend + "/m_FriendMapShow/m_AdvantureArea/AdvantureHero(Clone)/m_Body sprite=\"h11010", screen);
    }

    [Fact]
    public void PushingAFriendsHeroUsesAPush()
    {
        string screen = Run(LoggedIn(FriendWithMap()),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/m_ObjList/HeroObj(Clone)", "wait 30",
            "click " + Friend + "/m_FriendMapShow/m_AdvantureArea/AdvantureHero(Clone)/m_Body", "wait 20", "show");
        // After the friend's patrol hero is pushed, the push counter reads 2 and an item icon
        // appears on the friend's map.
        Assert.Contains(Friend + "/m_PushTimes label=\"2\"", screen);
        Assert.Contains(Friend + "/m_FriendMapShow/m_AdvantureArea/AdvantureItem(Clone)/m_Icon sprite=\"i1005\"", screen);
    }

    [Fact]
    public void DeletingAFriendAsksThenReturnsToTheList()
    {
        string screen = Run(LoggedIn(FriendWithMap()),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/m_ObjList/HeroObj(Clone)", "wait 30",
            "click " + Friend + "/m_FriendMapShow/m_DeleteFriendBtn", "wait 2", "show", "click " + Tip + "/m_YesBtn", "wait 20", "show");
        string[] shows = screen.Split("EffectCamera");
        // Deleting first raises a confirmation tip (Text 5204). After Yes, the map view is gone
        // and the not-a-friend view is shown.
        Assert.Contains(Tip + "/m_Text label=\"Text 5204\"", shows[0]);
        Assert.DoesNotContain(Friend + "/m_FriendMapShow", shows[1]);
        Assert.Contains(Friend + "/m_NotFriendMapshow", shows[1]);
    }

    [Fact]
    public void RandomPlayerCanBeInvited()
    {
        JObject cid = Player("20003", "Cid", 3, 11010);
        string screen = Run(LoggedIn(p =>
            {
                Reply(p, "C2M_GetRandomFriend", "M2C_GetRandomFriend", new { RandomFriendHeroDatas = new[] { cid } });
                // A deep copy is changed so that the record used by the random-friend reply keeps
                // type 3, while the invite reply returns the same player as type 2.
                JObject waiting = (JObject)cid.DeepClone();
                waiting["cFriendType"] = 2;
                Reply(p, "C2M_InviteFriend", "M2C_InviteFriend", new { FriendHeroData = waiting });
            }),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/OpenAddNewFriendWnd",
            "click " + Friend + "/m_GetRandomFriend", "wait 20", "click " + Friend + "/m_InviteObjList/000000001-RandomFriend", "wait 2",
            "click " + Friend + "/m_InviteFriendBtn", "wait 20", "show");
        // Entry names combine a number with the record's state. After the invite, Cid's entry
        // changes from RandomFriend to WaitOtherAgreeFriend and shows the waiting mark.
        Assert.Contains(Friend + "/m_InviteObjList/000000001-WaitOtherAgreeFriend/m_FriendName label=\"Cid\"", screen);
        Assert.Contains(Friend + "/m_InviteObjList/000000001-WaitOtherAgreeFriend/m_Wait", screen);
    }

    [Fact]
    public void FindingOnesOwnIdGivesItsTip()
    {
        // LoggedIn with no action leaves the default replies in place. 10001 is typed as the id to
        // find, and the expected tip is Text 3524.
        string screen = Run(LoggedIn(),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/OpenAddNewFriendWnd",
            "click " + Friend + "/OpenFindFriendWnd", "type " + Friend + "/m_Input 10001",
            "click " + Friend + "/m_FindFriendBtn", "wait 2", "click " + Tip + "/m_YesBtn", "wait 2", "show");
        Assert.Contains(Tip + "/m_Text label=\"Text 3524\"", screen);
    }

    [Fact]
    public void AcceptingAnInviteMakesAFriend()
    {
        // Dee arrives with type 1, so she is listed among the invites as WaitMeAgreeFriend rather
        // than as a friend. Accepting moves her to the friend list, with a count of 1/40.
        string screen = Run(LoggedIn(Friends(Player("20004", "Dee", 1, 11001))),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/OpenAddNewFriendWnd",
            "click " + Friend + "/m_InviteObjList/000000001-WaitMeAgreeFriend", "wait 2", "click " + Friend + "/m_WaitMeAgreeAcceptBtn", "wait 20",
            "click " + Friend + "/m_AddNewFriendShowReturnBtn", "wait 2", "show");
        Assert.Contains(Friend + "/m_ObjList/HeroObj(Clone)/m_FriendName label=\"Dee\"", screen);
        Assert.Contains(Friend + "/m_FriendNum label=\"1/40\"", screen);
        Assert.DoesNotContain("WaitMeAgreeFriend", screen);
    }

    [Fact]
    public void RefusingAnInviteDropsIt()
    {
        string screen = Run(LoggedIn(Friends(Player("20004", "Dee", 1, 11001))),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/OpenAddNewFriendWnd",
            "click " + Friend + "/m_InviteObjList/000000001-WaitMeAgreeFriend", "wait 2", "click " + Friend + "/m_WaitMeAgreeNotAcceptBtn", "wait 20", "show");
        // After refusing, the add-friend view stays open, and both the invite and its agree window
        // are gone.
        Assert.Contains(Friend + "/m_AddNewFriendShow", screen);
        Assert.DoesNotContain("WaitMeAgreeFriend", screen);
        Assert.DoesNotContain(Friend + "/m_AgreeInviteWnd", screen);
    }

    [Fact]
    public void CancellingAnInviteDropsIt()
    {
        string screen = Run(LoggedIn(Friends(Player("20005", "Eve", 2, 11001))),
            "click " + Main + "/m_FriendBtn", "wait 30", "click " + Friend + "/OpenAddNewFriendWnd",
            "click " + Friend + "/m_InviteObjList/000000001-WaitOtherAgreeFriend", "wait 2", "show",
            "click " + Friend + "/m_WaitOtherAgreeCancelBtn", "wait 20", "show");
        string[] shows = screen.Split("EffectCamera");
        // Eve has type 2, an invite this player sent. Selecting it opens the wait window, and
        // cancelling removes the entry.
        Assert.Contains(Friend + "/m_WaitAgreeWnd", shows[0]);
        Assert.DoesNotContain("WaitOtherAgreeFriend", shows[1]);
    }

    /// <summary>
    /// These are the scene paths of the quest window and the god house window.
    /// </summary>
    const string Quest = "GUICamera/Panel/MainScreenEx(Clone)/QuestWnd(Clone)";
    const string God = "GUICamera/Panel/MainScreenEx(Clone)/GodHouseWnd(Clone)";

    static Action<JObject> Conditions(object condition)
    {
        // Replaces the condition data in the quest condition reply. The counters set here decide
        // which quests the window offers as finished.
        return p => p["Replies"]["C2M_GetQuestConditionData"]["M2C_GiveQuestConditionData"]["ConditionData"] = JObject.FromObject(condition);
    }

    [Fact]
    public void ClaimingAFinishedQuestMarksItTaken()
    {
        string screen = Run(LoggedIn(Conditions(new { uSummonTimes = 1 })),
            "click " + Main + "/m_QuestBtn", "wait 10", "show",
            "click " + Quest + "/m_HeroText/m_QuestParent/0-CanGet-3/m_GetBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        // One summon finishes quest 3, whose entry is named 0-CanGet-3 with Text 2602. After
        // claiming, the entry becomes 2-HasGet-3 with Text 2603.
        Assert.Contains(Quest + "/m_HeroText/m_QuestParent/0-CanGet-3/m_IsAccomplishComment label=\"Text 2602\"", shows[0]);
        Assert.Contains(Quest + "/m_HeroText/m_QuestParent/2-HasGet-3/m_IsAccomplishComment label=\"Text 2603\"", shows[1]);
    }

    [Fact]
    public void ClaimAllTakesEveryFinishedQuest()
    {
        string screen = Run(LoggedIn(Conditions(new { uSummonTimes = 1, uComposeTimes = 1 })),
            "click " + Main + "/m_QuestBtn", "wait 10", "click " + Quest + "/m_OneBtnGetQuestBtn", "wait 2", "show",
            "click " + Tip + "/m_YesBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        // With both counters at 1, quests 3 and 4 are finished. Claim-all asks first (Text 5507),
        // and afterwards no CanGet entry is left.
        Assert.Contains(Tip + "/m_Text label=\"Text 5507\"", shows[0]);
        Assert.Contains(Quest + "/m_HeroText/m_QuestParent/2-HasGet-3", shows[1]);
        Assert.Contains(Quest + "/m_HeroText/m_QuestParent/2-HasGet-4", shows[1]);
        Assert.DoesNotContain("CanGet-", shows[1]);
    }

    [Fact]
    public void ClaimingAnAchievementMarksItTaken()
    {
        string screen = Run(LoggedIn(),
            "click " + Main + "/m_QuestBtn", "wait 10", "click " + Quest + "/m_AchievementBtn", "wait 2",
            "click " + Quest + "/m_SoilderText/m_AchievementParent/0-CanGet-105/m_GetBtn", "wait 10", "show");
        Assert.Contains(Quest + "/m_SoilderText/m_AchievementParent/2-HasGet-105", screen);
        // The achievement tab replaces the quest list, so the quest parent is absent while
        // achievement 105 shows as taken.
        Assert.DoesNotContain(Quest + "/m_HeroText/m_QuestParent", screen);
    }

    [Fact]
    public void GoButtonOpensTheWindowOfItsTarget()
    {
        string screen = Run(LoggedIn(),
            "click " + Main + "/m_QuestBtn", "wait 10", "click " + Quest + "/m_AchievementBtn", "wait 2",
            "click " + Quest + "/m_SoilderText/m_AchievementParent/1-CanNotGet-103/m_GoBtn", "wait 30", "show");
        // Achievement 103 is not finished. Its go button closes the quest window and opens the
        // friend window, whose empty count reads 0/40.
        Assert.Contains(Friend + "/m_FriendNum label=\"0/40\"", screen);
        Assert.DoesNotContain(Quest, screen);
    }

    [Fact]
    public void BuyingAGodWithPointsMakesItOwned()
    {
        // One page to the left shows a god priced at 30 points. The purchase reply makes god 102
        // owned at level 1, and the page then shows a level label and a level-up button instead of
        // the buy button.
        string screen = Run(LoggedIn(p => Reply(p, "C2M_BuyGod", "M2C_BuyGod", new { GodHouseData = new { uGodHouseID = 102, uLv = 1 } })),
            "click " + Main + "/m_GodHouseBtn", "wait 10", "click " + God + "/m_LeftArrowBtn", "wait 5", "show",
            "click " + God + "/m_BuyBtn", "wait 2", "click " + Tip + "/m_YesBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(God + "/m_BuyCost label=\"30\"", shows[0]);
        // An unowned god shows no attack, defence or HP: they went with their area.
        Assert.DoesNotContain(God + "/m_Atk", shows[0]);
        Assert.Contains(God + "/m_GodLvInSelectArea label=\"LV.1\"", shows[1]);
        Assert.Contains(God + "/m_LevelUpBtn", shows[1]);
        Assert.DoesNotContain(God + "/m_BuyBtn", shows[1]);
    }

    [Fact]
    public void BuyingALandWithGoldMakesItOwned()
    {
        // m_BtnObj2 switches the house to lands before paging. The land costs 1800000 gold and
        // asks with Text 193; once the reply makes land 2 owned, the page names Castle 3 at Lv.1.
        string screen = Run(LoggedIn(p => Reply(p, "C2M_BuyLand", "M2C_BuyLand", new { GodHouseData = new { uGodHouseID = 2, uLv = 1 } })),
            "click " + Main + "/m_GodHouseBtn", "wait 10", "click " + God + "/m_BtnObj2", "click " + God + "/m_LeftArrowBtn", "wait 5",
            "click " + God + "/m_BuyBtnGold", "wait 2", "show", "click " + Tip + "/m_YesBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(God + "/m_BuyCostGold label=\"1800000\"", shows[0]);
        Assert.Contains(Tip + "/m_Text label=\"Text 193\"", shows[0]);
        Assert.Contains(God + "/m_LandName label=\"Castle 3 Lv.1\"", shows[1]);
        Assert.DoesNotContain(God + "/m_BuyBtnGold", shows[1]);
    }

    [Fact]
    public void PagingTheGodHouseShowsTheOwnedAndTheUnownedGodsAndLands()
    {
        string left = "click " + God + "/m_LeftArrowBtn";
        // Produces four dumps: the opening god, two pages to the left, the land tab, and two more
        // pages left. The opening god and land carry a level, while the paged-to God 1 and Castle
        // 1 show buy costs of 30 and 20.
        string screen = Run(LoggedIn(), "click " + Main + "/m_GodHouseBtn", "wait 10", "show", left, "wait 5", left, "wait 5", "show",
            "click " + God + "/m_BtnObj2", "wait 5", "show", left, "wait 5", left, "wait 5", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(God + "/m_GodNameInSelectArea label=\"God 1+\"", shows[0]);
        Assert.Contains(God + "/m_GodLvInSelectArea label=\"LV.1\"", shows[0]);
        Assert.Contains(God + "/m_GodNameInSelectArea label=\"God 1\"", shows[1]);
        Assert.Contains(God + "/m_BuyCost label=\"30\"", shows[1]);
        Assert.Contains(God + "/m_LandName label=\"Castle 1+ Lv.1\"", shows[2]);
        Assert.Contains(God + "/m_LandName label=\"Castle 1\"", shows[3]);
        Assert.Contains(God + "/m_BuyCost label=\"20\"", shows[3]);
    }

    /// <summary>
    /// Appends god 102 at level 1 to the login load data, so the session starts with that god
    /// owned.
    /// </summary>
    static void OwnsGod102(JObject p)
    {
        ((JArray)p["Replies"]["C2M_RequestLoginInLoadData"]["M2C_RequestLoginInLoadData"]["GodHouseDatas"]).Add(JObject.FromObject(new { uGodHouseID = 102, uLv = 1 }));
    }

    [Fact]
    public void LevellingUpAGodRaisesItsLevelAndCost()
    {
        // The level-up reply raises god 102 to level 2. The page then shows LV.2, a level-up cost
        // of 240 and a spawned par0015_1 object.
        string screen = Run(LoggedIn(p => { OwnsGod102(p); Reply(p, "C2M_LvupGod", "M2C_LvupGod", new { GodHouseData = new { uGodHouseID = 102, uLv = 2 } }); }),
            "click " + Main + "/m_GodHouseBtn", "wait 10", "click " + God + "/m_LeftArrowBtn", "wait 5",
            "click " + God + "/m_LevelUpBtn", "wait 10", "show");
        Assert.Contains(God + "/m_GodLvInSelectArea label=\"LV.2\"", screen);
        Assert.Contains(God + "/m_LevelUpCost label=\"240\"", screen);
        Assert.Contains("/par0015_1(Clone)", screen);
    }

    [Fact]
    public void SelectingAGodMovesTheBattleMark()
    {
        // This is the on-battle mark of the god in this slot. The newline after m_OnBattle in each
        // check makes a match end at that node, so a longer path or a line with attributes after
        // the path does not count.
        const string slot3 = God + "/m_HeroList/m_GodSpriteList4/m_GodSpriteList3";
        string screen = Run(LoggedIn(p =>
            {
                OwnsGod102(p);
                // The select reply gives god 102 the on-battle-god flag and returns god 101
                // without it. The mark therefore moves from the slot3 node to the one directly
                // under m_GodSpriteList4.
                Reply(p, "C2M_SelectGod", "M2C_SelectGod", new { NewGodHouseData = new { uGodHouseID = 102, uFlag = DB_GODHOUSE_DATA.FLAG_ONBATTLE_GOD, uLv = 1 }, OldGodHouseData = new { uGodHouseID = 101, cRank = 1, uLv = 1 } });
            }),
            "click " + Main + "/m_GodHouseBtn", "wait 10", "click " + God + "/m_LeftArrowBtn", "wait 5", "show",
            "click " + God + "/m_SelectMapAndGod", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(slot3 + "/m_OnBattle\n", shows[0]);
        Assert.DoesNotContain(God + "/m_HeroList/m_GodSpriteList4/m_OnBattle\n", shows[0]);
        Assert.DoesNotContain(slot3 + "/m_OnBattle\n", shows[1]);
        Assert.Contains(God + "/m_HeroList/m_GodSpriteList4/m_OnBattle\n", shows[1]);
    }

    [Fact]
    public void ChatShowsTheLinesAndSendsWhatIsTyped()
    {
        const string talk = "GUICamera/Panel/MainScreenEx(Clone)/TalkWnd(Clone)";
        // The talk reply holds one line from Bea. After Hello is typed and sent, a second TalkObj
        // entry exists and the input box is empty.
        string screen = Run(LoggedIn(p => Reply(p, "C2M_Talk", "M2C_Talk",
                new { TalkObjs = new[] { new { pTalk = "Hi all", pName = "Bea", uIconID = 11008 } }, pTalkTime = new[] { 638000000000000000L } })),
            "click " + Main + "/m_TalkBtn", "wait 10", "show", "type " + talk + "/m_Input Hello", "click " + talk + "/m_SendBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(talk + "/m_List/TalkObj/m_Comment label=\"Hi all\"", shows[0]);
        Assert.Contains(talk + "/m_List/TalkObj/m_Name label=\"Bea\"", shows[0]);
        Assert.Contains(talk + "/m_List/TalkObj[2]/m_Comment", shows[1]);
        Assert.Contains(talk + "/m_Input input=\"\"", shows[1]);
    }

    [Fact]
    public void APlayerWithoutAGodPicksTheFirstOne()
    {
        const string pick = "GUICamera/Panel/MainScreenEx(Clone)/SelectGodWnd(Clone)";
        string screen = Run(LoggedIn(p =>
            {
                // The login data is replaced by a single land and no god, and the test expects the
                // god picker to show at once. God 46001 is shown first, m_God02 switches to God
                // 46004, and OK closes the picker, leaving the main screen with the player's name.
                p["Replies"]["C2M_RequestLoginInLoadData"]["M2C_RequestLoginInLoadData"]["GodHouseDatas"] = JArray.FromObject(new[] { new { uGodHouseID = 1, cRank = 1, uFlag = DB_GODHOUSE_DATA.FLAG_ONBATTLE_LAND, uLv = 1 } });
                Reply(p, "C2M_SelectGodWnd", "M2C_SelectGodWnd", new { GodHouseData = new { uGodHouseID = 101, uFlag = DB_GODHOUSE_DATA.FLAG_ONBATTLE_GOD, uLv = 1 } });
            }),
            "show", "click " + pick + "/m_God02", "wait 5", "show", "click " + pick + "/m_OkBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(pick + "/m_GodName label=\"God 46001\"", shows[0]);
        Assert.Contains(pick + "/m_GodName label=\"God 46004\"", shows[1]);
        Assert.DoesNotContain(pick, shows[2]);
        Assert.Contains(Main + "/m_Name label=\"Ash\"", shows[2]);
    }

    /// <summary>
    /// Path of the settings window, which sits under the main screen path.
    /// </summary>
    const string Set = Main + "/SystemSetWnd(Clone)";

    [Fact]
    public void SettingsToggleTheSound()
    {
        string screen = Run(LoggedIn(), "click " + Main + "/m_SystemSetBtn", "wait 5", "click " + Set + "/m_SystemSetWndObj/m_Sound", "wait 2", "show");
        // One tap on the sound switch turns sound off and leaves background music on.
        Assert.Contains(Set + "/m_SystemSetWndObj/m_SoundLabel label=\"OFF\"", screen);
        Assert.Contains(Set + "/m_SystemSetWndObj/m_BGMLabel label=\"ON\"", screen);
    }

    [Fact]
    public void SettingAReloadPasswordChecksItThenSendsIt()
    {
        const string load = Set + "/m_SetLoadAccountWndObj";
        // The first attempt types mismatched passwords and gets Text 206. After the tip is
        // dismissed, only the repeat field is retyped while the password field still holds abcdef;
        // the second attempt then goes through and is answered with Text 207.
        string screen = Run(LoggedIn(), "click " + Main + "/m_SystemSetBtn", "wait 5", "click " + Set + "/m_SystemSetWndObj/m_SetLoadAccountBtn",
            "type " + load + "/m_PasswordInput abcdef", "type " + load + "/m_RePasswordInput abcdeg", "click " + load + "/m_SetLoadAccountYesBtn", "wait 2", "show",
            "click " + Tip + "/m_OkBtn", "type " + load + "/m_RePasswordInput abcdef", "click " + load + "/m_SetLoadAccountYesBtn", "wait 20", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(load, shows[0]);
        // The settings' own controls went with their area.
        Assert.DoesNotContain("m_SoundLabel", shows[0]);
        Assert.Contains(Tip + "/m_Text label=\"Text 206\"", shows[0]);
        Assert.Contains(Tip + "/m_Text label=\"Text 207\"", shows[1]);
    }

    [Fact]
    public void AGiftCodeIsSentAndTheWindowCloses()
    {
        // The gift-code reply reports the code as already taken. The tip shows Text 179, and the
        // settings window is closed.
        string screen = Run(LoggedIn(p => Reply(p, "C2M_GetVitem", "M2C_GetVitem", new { result = SVR_DEFINE.GETVITEMRESULT.typeAlreadyGet })),
            "click " + Main + "/m_SystemSetBtn", "wait 5", "click " + Set + "/m_SystemSetWndObj/m_GetVitemBtn",
            "type " + Set + "/m_GetVitemWndObj/m_VitemWndCardnoInput CODE1", "click " + Set + "/m_GetVitemWndObj/m_VitemWndConfirmBtn", "wait 20", "show");
        Assert.Contains(Tip + "/m_Text label=\"Text 179\"", screen);
        Assert.DoesNotContain(Set, screen);
    }

    [Fact]
    public void QuittingFromTheSettingsAsksFirstThenQuits()
    {
        string screen = Run(LoggedIn(), "click " + Main + "/m_SystemSetBtn", "wait 5", "click " + Set + "/m_SystemSetWndObj/m_QuitGameBtn", "wait 2", "show",
            "click " + Tip + "/m_YesBtn", "wait 5", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Tip + "/m_Text label=\"Text 160\"", shows[0]);
        // The client has quit: the second show never ran.
        Assert.Equal(2, shows.Length);
    }

    [Fact]
    public void BuyingTheVipBoxShowsItBought()
    {
        const string box = "GUICamera/Panel/MainScreenEx(Clone)/AddStarWnd(Clone)/m_CenterAreaParent/CenterArea(Clone)";
        // The VIP box costs 10, and buying it asks with Text 136. After Yes, the box shows its
        // bought shine and no buy button.
        string screen = Run(LoggedIn(), "click " + Main + "/m_AddStarBtn", "wait 10", "click GUICamera/Panel/MainScreenEx(Clone)/AddStarWnd(Clone)/m_DownAreaBtn02ForVIP",
            "wait 5", "click " + box + "/m_BuyBtn", "wait 2", "show", "click " + Tip + "/m_YesBtn", "wait 10", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(box + "/m_Price label=\"10\"", shows[0]);
        Assert.Contains(Tip + "/m_Text label=\"Text 136\"", shows[0]);
        Assert.Contains(box + "/m_HasBuyShine", shows[1]);
        Assert.DoesNotContain(box + "/m_BuyBtn", shows[1]);
    }

    [Fact]
    public void NoticesAreListedOnTheBoardAndTheMainScreen()
    {
        // Three bulletins of types 0, 1 and 2. The checks show that the type-0 one, gift, never
        // appears as a label. The other two fill list entries [1] and [2], and the first of them
        // is also the main screen's system message.
        string screen = Run(LoggedIn(p => p["Replies"]["C2M_RequestSystemMessage"]["M2C_RequestSystemMessage"]["allBulletinBoardDbData"] = JArray.FromObject(new[]
            {
                new { nType = 0, message = "gift", picName = "b0" }, new { nType = 1, message = "News one", picName = "b1" }, new { nType = 2, message = "News two", picName = "b2" }
            })), "show", "click " + Main + "/m_CloseBtn", "wait 5", "show");
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Main + "/m_BigBoardGameObj/m_ButtonList/BulletinBoardItem(Clone)[1] label=\"News one\" sprite=\"b1\"", shows[0]);
        Assert.Contains(Main + "/m_BigBoardGameObj/m_ButtonList/BulletinBoardItem(Clone)[2] label=\"News two\" sprite=\"b2\"", shows[0]);
        Assert.DoesNotContain("label=\"gift\"", screen);
        Assert.Contains(Main + "/m_SystemMessage label=\"News one\"", shows[0]);
        // Folding the board hides its list.
        Assert.Contains(Main + "/m_SmallBoardGameObj", shows[1]);
        Assert.DoesNotContain("BulletinBoardItem(Clone)", shows[1]);
    }
}
