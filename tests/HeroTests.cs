using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class HeroTests : ClientRun
{
    /// <summary>
    /// Every hero window is created under this root, so each of the screen paths below is built
    /// from it.
    /// </summary>
    const string Ex = "GUICamera/Panel/MainScreenEx(Clone)";
    const string List = Ex + "/SelectHeroWnd(Clone)";
    const string Detail = Ex + "/CharacterWnd(Clone)";
    const string RankUp = Ex + "/RankUpWnd(Clone)";
    const string Door = Ex + "/MagicDoorWnd(Clone)";
    /// <summary>
    /// Confirms whatever tip dialog is open; tests that ask for confirmation twice type this line
    /// twice.
    /// </summary>
    const string Yes = "click " + Ex + "/TipWnd(Clone)/m_YesBtn";
    // Cards are named by level and rank: Hero 1 and Hero 6 (both "-1") and Hero 1+ ("-2").
    const string Hero1 = "/m_ObjList/000000001-1", Hero1Plus = "/m_ObjList/000000001-2";

    static readonly string[] OpenList = { "click " + Main + "/m_HeroBtn", "wait 20" };

    /// <summary>
    /// Opens the hero list, then taps the given card; the card path is relative to the list window,
    /// for example Hero1 or Hero1Plus.
    /// </summary>
    static string[] OpenDetail(string card)
    {
        return new[] { "click " + Main + "/m_HeroBtn", "wait 20", "click " + List + card, "wait 20" };
    }

    /// <summary>
    /// Opens the rank-up window and its own hero picker, whose cards sit under a different window
    /// than the plain list.
    /// </summary>
    static string[] OpenRankUp(string card)
    {
        return new[] { "click " + Main + "/m_RankUpBtn", "wait 20", "click " + RankUp + "/m_SelectHeroBtn", "wait 20",
            "click " + RankUp + "/SelectHeroWndInRankUp(Clone)" + card, "wait 10" };
    }

    static JToken Hero(JObject p, int i) { return p["Replies"]["C2M_RequestHeroData"]["M2C_HeroData"]["HeroData"][i]; }

    /// <summary>
    /// Sets nLv in the player-data reply; the rank-up tests set the level to 4 or 5 before opening
    /// that window.
    /// </summary>
    static void Level(JObject p, int n) { p["Replies"]["C2M_RequestPlayerData"]["M2C_PlayerData"]["nLv"] = n; }

    /// <summary>
    /// Joins a prepared opening sequence with the steps particular to a test, in that order.
    /// </summary>
    static string[] Then(string[] first, params string[] more) { return first.Concat(more).ToArray(); }

    [Fact]
    public void FilteringTheHeroListByAxeShowsOnlyTheAxeHero()
    {
        // The sort panel has to be opened (m_SelectBtn) before the axe filter button exists to be
        // clicked.
        string screen = Run(LoggedIn(), Then(OpenList, "click " + List + "/m_SelectBtn", "wait 40", "click " + List + "/m_AxeBtn", "wait 10", "show"));
        // Hero 1 and Hero 6 share this card name, so after filtering the only card left at the
        // path belongs to Hero 6.
        Assert.Contains(List + Hero1 + "/m_FriendName label=\"Hero 6\"", screen);
        Assert.DoesNotContain("label=\"Hero 1\"", screen);
        // Filtering hides cards without changing the counter, which still reads all three heroes
        // against the limit of 100.
        Assert.Contains(List + "/m_Num label=\"3/100\"", screen);
    }

    [Fact]
    public void BuyingHeroSlotsRaisesTheLimitOnce()
    {
        // The second purchase is followed by a show without a Yes click, so the refusal tip is
        // still open when it prints.
        string screen = Run(LoggedIn(), Then(OpenList, "click " + List + "/m_BuyHeroLimitBtn", "wait 5", Yes, "wait 20", "show",
            "click " + List + "/m_BuyHeroLimitBtn", "wait 5", "show"));
        // The output is cut at each "EffectCamera", text that every show prints; the asserts
        // expect shows[0] to hold the first show's GUI objects and shows[1] those of the next.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(List + "/m_Num label=\"3/1000\"", shows[0]);
        // Proves that the Yes click closed the confirmation once the limit had risen from 100 to
        // 1000.
        Assert.DoesNotContain("TipWnd(Clone)", shows[0]);
        // The pack is sold once (shop row 6, limit 1): a second purchase is refused.
        Assert.Contains(Ex + "/TipWnd(Clone)/m_Text label=\"Text 3510\"", shows[1]);
    }

    [Fact]
    public void PickingAHeadHeroShowsItOnTheMainScreen()
    {
        // Clicking the head icon opens the same hero list, and Hero1 is clicked as Device.Find
        // resolves it: the first active card with that name.
        string screen = Run(LoggedIn(), "click " + Main + "/m_HeadIcon", "wait 20", "click " + List + Hero1, "wait 30", "show");
        Assert.Contains(Main + "/m_HeadPic sprite=\"h11006s\"", screen);
        // Picking a hero closes the list, so no path under it is printed.
        Assert.DoesNotContain(List, screen);
    }

    [Fact]
    public void SellingEveryIronHeroLeavesTheOthers()
    {
        string screen = Run(LoggedIn(), Then(OpenList, "click " + List + "/m_SellBtn", "wait 40", "click " + List + "/m_Sell_IronrBtn", "wait 5",
            Yes, "wait 30", "show"));
        // Two iron heroes are sold, which takes the count from 3 to 1 and leaves only Hero 1+.
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 5506\"", screen);
        Assert.Contains(List + Hero1Plus + "/m_FriendName label=\"Hero 1+\"", screen);
        Assert.Contains(List + "/m_Num label=\"1/100\"", screen);
    }

    [Fact]
    public void TappingAHeroOpensItsDetail()
    {
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "show"));
        Assert.Contains(Detail + "/m_HeroName label=\"Hero 1\"", screen);
        Assert.Contains(Detail + "/m_HeroLv label=\"LV.1\"", screen);
        Assert.Contains(Detail + "/m_AtkName label=\"Strike\"", screen);
        Assert.Contains(Detail + "/m_SellGold label=\"100\"", screen);
    }

    [Fact]
    public void AHerosDetailOpensWhenTheBattleGodHasNoSpecialSkill()
    {
        // God 1 (house 101, the shipped player's battle god) without a special skill.
        string hero = Path.Combine(m_Device, "002_TELRELIN", "Resources", "setting", "hero.xml");
        // Edits the test's own copy of hero.xml under m_Device, changing only the line of id
        // 30001, so the shipped Resources and the tests running in parallel are unaffected.
        File.WriteAllLines(hero, File.ReadAllLines(hero).Select(l => l.Contains("id=\"30001\"") ? l.Replace("spec_skill=\"300002\"", "spec_skill=\"0\"") : l));
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "show"));
        Assert.Contains(Detail + "/m_HeroName label=\"Hero 1\"", screen);
        // The detail still opens and shows an attack value once the battle god has no special
        // skill.
        Assert.Contains(Detail + "/m_ATK label=\"69\"", screen);
    }

    [Fact]
    public void EquippingAWeaponShowsItOnTheHero()
    {
        // Hero 1+ is opened here, and the weapon's list entry is named 000002001-9.
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1Plus), "click " + Detail + "/m_Equip_Weapon", "wait 20",
            "click " + Detail + "/EquipWnd(Clone)/m_EquipList/000002001-9/m_ClickBtn", "wait 20", "show"));
        Assert.Contains(Detail + "/m_Equip_Weapon sprite=\"i2001\"", screen);
        // The trailing slash matches only objects beneath EquipWnd, so the assert requires its
        // contents to be gone, not just the window's own line.
        Assert.DoesNotContain("EquipWnd(Clone)/", screen);
    }

    [Fact]
    public void FittingARuneShowsItOnTheHero()
    {
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "click " + Detail + "/m_Equip_Rune1", "wait 20",
            "click " + Detail + "/SelectRuneWnd(Clone)/m_RuneList/7001/m_EquipShow", "wait 20", "show"));
        Assert.Contains(Detail + "/m_Equip_Rune1 sprite=\"r7001\"", screen);
    }

    [Fact]
    public void SavingAFruitShowsItInTheFirstSlot()
    {
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "click " + Detail + "/m_FruitPlate", "wait 20",
            "click " + Detail + "/SelectItemWnd(Clone)/m_ItemList/ItemObj(Clone)/m_SelectBtn", "wait 5",
            "click " + Detail + "/m_SaveFruitBtn", "wait 5", Yes, "wait 20", "show"));
        // The saved fruit fills slot 0, and the empty-fruit marker is still printed for the slots
        // that remain.
        Assert.Contains(Detail + "/m_FruitIconList0 sprite=\"i3001\"", screen);
        Assert.Contains(Detail + "/m_FruitObjList0", screen);
        Assert.Contains(Detail + "/m_EmptyFruit", screen);
    }

    [Fact]
    public void RemovingAFruitEmptiesItsSlot()
    {
        // The pFruit value puts a fruit into Hero 1's first slot before log-in, giving the remove
        // action something to take out.
        string screen = Run(LoggedIn(p => Hero(p, 0)["pFruit"] = "301-0-0"), Then(OpenDetail(Hero1), "click " + Detail + "/m_RemoveBtn", "wait 5",
            "click " + Detail + "/m_FruitObjList0", "wait 5", Yes, "wait 20", "show"));
        Assert.Contains(Detail + "/m_HeroName label=\"Hero 1\"", screen);
        Assert.DoesNotContain(Detail + "/m_FruitObjList0", screen);
    }

    [Fact]
    public void SellingAHeroReturnsToTheListWithItsGold()
    {
        // Selling asks for confirmation twice, so Yes is typed twice, each followed by a wait.
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "click " + Detail + "/m_SellHeroBtn", "wait 5", Yes, "wait 5", Yes, "wait 20", "show"));
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 189\"", screen);
        // Selling from the detail returns to the list with one hero fewer, taking the count from 3
        // to 2.
        Assert.Contains(List + "/m_Num label=\"2/100\"", screen);
        Assert.DoesNotContain(Detail, screen);
    }

    [Fact]
    public void BreakingAHeroGivesHolyPower()
    {
        // Breaking, like selling, removes the hero, so the count drops from 3 to 2.
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "click " + Detail + "/m_BreakHeroBtn", "wait 5", Yes, "wait 20", "show"));
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 5506\"", screen);
        Assert.Contains(List + "/m_Num label=\"2/100\"", screen);
    }

    [Fact]
    public void TheStoryDoorOpensTheHerosStages()
    {
        // The story door plays a long transition, so the wait of 100 frames comes before the show.
        string screen = Run(LoggedIn(), Then(OpenDetail(Hero1), "click " + Detail + "/m_GodDataBtn", "wait 40",
            "click " + Detail + "/m_HeroStoryWnd/m_DoorObj", "wait 100", "show"));
        Assert.Contains(Ex + "/HeroStoryStageWnd(Clone)/m_StageName label=\"Story 1\"", screen);
        Assert.DoesNotContain(Detail, screen);
    }

    [Fact]
    public void LevellingUpAHeroShowsItsNewLevel()
    {
        // The picked hero's level shows before any level-up; the level-up tab is reached again after the skill tab.
        string screen = Run(LoggedIn(p => Level(p, 5)), Then(OpenRankUp(Hero1), "show", "click " + RankUp + "/m_BtnObj3", "wait 5", "click " + RankUp + "/OnLevelUpType", "wait 5",
            "click " + RankUp + "/m_LevelUpBtn", "wait 150", "show"));
        // shows[0] is taken before any level-up and shows[1] after it.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(RankUp + "/m_Lv label=\"Lv.1\"", shows[0]);
        Assert.Contains(RankUp + "/m_LevelUpShow", shows[1]);
        Assert.DoesNotContain(RankUp + "/m_LearnSkillShow", shows[1]);
        Assert.Contains(RankUp + "/m_Lv label=\"Lv.2\"", shows[1]);
        Assert.Contains(RankUp + "/m_HeroLv label=\"LV.2\"", shows[1]);
        Assert.Contains(RankUp + "/m_LevelUpCost label=\"150\"", shows[1]);
        Assert.Contains(RankUp + "/m_Gold label=\"4950\"", shows[1]);
    }

    [Fact]
    public void RankingUpAHeroShowsItsNextRank()
    {
        // Cards are named by the level padded to nine digits followed by the rank, so at uLv 10
        // Hero 1's card is named 000000010-1 rather than 000000001-1.
        string screen = Run(LoggedIn(p => { Level(p, 4); Hero(p, 0)["uLv"] = 10; }),
            Then(OpenRankUp("/m_ObjList/000000010-1"), "click " + RankUp + "/m_BtnObj2", "wait 5", "click " + RankUp + "/m_RankUpBtn", "wait 150", "show"));
        Assert.Contains(RankUp + "/m_HeroName label=\"Hero 1+\"", screen);
        Assert.Contains(RankUp + "/m_RankBox sprite=\"COPPERRankBox\"", screen);
    }

    [Fact]
    public void RerollingTheSkillShowsTheNewOneAndUsesTheFreeTry()
    {
        // The skill tab works without a hero being picked, so the rank-up window is opened
        // directly instead of through OpenRankUp.
        string screen = Run(LoggedIn(p => Level(p, 5)),
            "click " + Main + "/m_RankUpBtn", "wait 20", "click " + RankUp + "/m_BtnObj3", "wait 5", "click " + RankUp + "/m_FreeUpdateBtn", "wait 90", "show");
        Assert.Contains(RankUp + "/m_SpecialSkillNameInSword label=\"Tough\"", screen);
        Assert.Contains(RankUp + "/m_NoFreeShow", screen);
        Assert.DoesNotContain(RankUp + "/m_FreeShow", screen);
    }

    [Fact]
    public void LearningTheSkillGivesItToTheHero()
    {
        // The player data now carries a special skill (300003), which the Learn button then gives
        // to the picked hero.
        string screen = Run(LoggedIn(p => { Level(p, 5); p["Replies"]["C2M_RequestPlayerData"]["M2C_PlayerData"]["uSpecialSkillID"] = 300003; }),
            Then(OpenRankUp(Hero1), "click " + RankUp + "/m_BtnObj3", "wait 5", "click " + RankUp + "/m_DecideLearnBtn", "wait 5", Yes, "wait 90", "show"));
        Assert.Contains(RankUp + "/m_SpecialSkillName label=\"Tough\"", screen);
        Assert.Contains(RankUp + "/m_SpecialSkillNameInSword label=\"Text 1502\"", screen);
    }

    [Fact]
    public void SummoningANewHeroRevealsItThenShowsItsCard()
    {
        string screen = Run(LoggedIn(), "click " + Main + "/m_MagicBtn", "wait 5", "click " + Door + "/Short", "wait 150",
            "click " + Door + "/NewGetHero(Clone)/m_ReturnBtn", "wait 150", "show", "click " + Door + "/m_ResultReturnBtn", "wait 5", "show");
        // shows[0] is printed after the reveal closes and shows[1] after the result is dismissed.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Door + "/m_CardParent/HeroCard(Clone)/m_HeroName label=\"Hero 8\"", shows[0]);
        // Show adds "[2]" only where a name repeats among siblings, so this proves a single card
        // was summoned.
        Assert.DoesNotContain(Door + "/m_CardParent/HeroCard(Clone)[2]", shows[0]);
        Assert.Contains(Door + "/m_HeroName label=\"Hero 8\"", shows[0]);
        Assert.Contains(Door + "/m_HeroLv label=\"LV.1\"", shows[0]);
        Assert.Contains(Door + "/m_StarPoint label=\"95\"", shows[0]);
        Assert.DoesNotContain("NewGetHero(Clone)", screen);
        // The result closes, and the first summon's tutorial starts.
        Assert.DoesNotContain(Door + "/m_ShowResult\n", shows[1]);
        Assert.DoesNotContain("HeroCard(Clone)", shows[1]);
        Assert.Contains("TutorialWndEx(Clone)/m_ClickBox", shows[1]);
    }

    [Fact]
    public void ComposingAHeroFromItsSoulsInTheCodex()
    {
        const string Coll = Ex + "/QuestWnd(Clone)/m_HeroCollWnd";
        // Adds a stack of two items with id 5501 to the item reply, which supplies the souls that
        // the codex compose uses.
        string screen = Run(LoggedIn(p => ((JArray)p["Replies"]["C2M_RequestItemData"]["M2C_Items"]["dbItemDatas"]).Add(JObject.Parse("{ \"lUniqID\": 302, \"uItemID\": 5501, \"uLv\": 1, \"uNum\": 2 }"))),
            "click " + Main + "/m_QuestBtn", "wait 20", "click " + Ex + "/QuestWnd(Clone)/m_HeroCollBtn", "wait 5", "click " + Coll + "/m_Soilder", "wait 20",
            "click " + Coll + "/m_HeroList/m_HeroCollParent/HeroCollObj(Clone)/m_HeroList2", "wait 5", "click " + Coll + "/m_HeroCollInfo/m_ComposeBtn", "wait 20", "show");
        Assert.Contains(Coll + "/m_HeroCollInfo/m_Name label=\"Hero 8\"", screen);
        // After composing, the soul count reads 0 against the 2 that are needed.
        Assert.Contains(Coll + "/m_HeroCollInfo/m_SoulNum label=\"0 / 2\"", screen);
        Assert.Contains("TipWnd(Clone)/m_Text label=\"Text 2608\"", screen);
    }

    [Fact]
    public void EditingTheTeamsShowsTheChangedSlotsOnTheMainScreen()
    {
        // Each change reaches the server (C2M_ChangeBattleTeam / C2M_ChangePatrolTeam); its reply redraws the slot.
        string screen = Run(LoggedIn(), "click " + Main + "/m_TeamEditBtn", "wait 5", "show",
            "click " + Main + "/m_BattleTeam1", "wait 10", "click " + Main + "/m_SelectHeroWnd/m_ClearBtn", "wait 10",
            "click " + Main + "/m_BattleTeam2", "wait 10", "click " + Main + "/m_SelectHeroWnd/m_ObjList/000000001-2", "wait 10",
            "click " + Main + "/m_Team/m_BattleTeamTab", "wait 3", "click " + Main + "/m_PatrolTeam0", "wait 10",
            "click " + Main + "/m_SelectHeroWnd/m_ClearBtn", "wait 10", "click " + Main + "/m_Team/m_DecideBtn", "wait 3", "show");
        // The first show is taken before any slot is edited, and the second after m_DecideBtn.
        string[] shows = screen.Split("EffectCamera");
        // The battle team shows first, its tab switching to the patrol team.
        Assert.Contains(Main + "/m_Team/m_BattleTeamTab\n", shows[0]);
        Assert.Contains(Main + "/m_BattleTeam1/m_NoHeroShow", screen);
        Assert.Contains(Main + "/m_BattleTeam2/m_HeroShow sprite=\"h11002", screen);
        Assert.Contains(Main + "/m_PatrolTeam0/m_NoHeroShow", screen);
        // Once the teams are decided, the team panel's own line is no longer printed.
        Assert.DoesNotContain(Main + "/m_Team\n", shows[1]);
    }
}
