/*
 * Tests the god-door windows, each from a logged-in main screen: black-market hiring, selling and
 * resetting, gold buying, prayer, feeding the god, the treasure wheel, and rune finding,
 * exchanging, selling and levelling. LoggedIn's edit sets the reply or self data a case needs. Its
 * lines are joined with Open, so the door window is up before the test's own clicks. Confirmation
 * prompts are answered with Yes, and Last cuts the output to the final show when an earlier show
 * would also match an assert.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class GodDoorTests : ClientRun
{
    const string Door = "GUICamera/Panel/MainScreenEx(Clone)/GodDoorWnd(Clone)";
    const string Market = Door + "/BlackMarketWnd(Clone)";
    const string Rune = Door + "/FindRuneWnd(Clone)";
    const string Mold = "GUICamera/Panel/MainScreenEx(Clone)/MoldWnd(Clone)";
    /// <summary>
    /// The rune selection list is reached through the equip screen's mold window, not through the
    /// door.
    /// </summary>
    const string Select = Mold + "/FindRuneWnd(Clone)/SelectRuneWndInGodDoorWnd(Clone)";
    /// <summary>
    /// This clicks yes on the shared tip window after every action that asks for confirmation.
    /// </summary>
    const string Yes = "click GUICamera/Panel/MainScreenEx(Clone)/TipWnd(Clone)/m_YesBtn";
    const string Tip = "GUICamera/Panel/MainScreenEx(Clone)/TipWnd(Clone)/m_Text";

    static readonly string[] Open = { "click " + Main + "/m_GodDoorBtn", "wait 30" };

    static void Level5(JObject p)
    {
        // This sets the level in the player-data reply; only the rune tests use it.
        p["Replies"]["C2M_RequestPlayerData"]["M2C_PlayerData"]["nLv"] = 5;
    }

    /// <summary>
    /// What the last of several "show" lines printed.
    /// </summary>
    static string Last(string screen)
    {
        // A printed tree starts with a GUICamera root line, so this keeps the last tree. With no
        // show, LastIndexOf gives -1 and Substring throws.
        return screen.Substring(screen.LastIndexOf("\nGUICamera\n"));
    }

    [Fact]
    public void HiringAHeroTakesItOffTheListAndCostsGold()
    {
        string screen = Run(LoggedIn().Concat(Open).ToArray(), "click " + Door + "/m_TradeBtn", "wait 5",
            "click " + Market + "/m_MercenaryHeroBtn", "wait 5", "click " + Market + "/m_HeroListParent/SellHeroObj(Clone)/m_SellBtn", "wait 5",
            Yes, "wait 30", "show");
        // After the hire, the first row's name is Hero 6 and no row shows Hero 1.
        Assert.Contains(Market + "/m_HeroListParent/SellHeroObj(Clone)[1]/m_HeroName label=\"Hero 6\"", screen);
        Assert.DoesNotContain("m_HeroName label=\"Hero 1\"", screen);
        Assert.Contains(Door + "/m_Gold label=\"3000\"", screen);
    }

    [Fact]
    public void SellingAHeroOpensTheBoxesAndPays()
    {
        // The first hero is given a count of two before selling.
        string screen = Run(LoggedIn(p => p["Replies"]["C2M_RequestHeroData"]["M2C_HeroData"]["HeroData"][0]["uNum"] = 2).Concat(Open).ToArray(),
            "click " + Door + "/m_TradeBtn", "wait 5", "click " + Market + "/m_SellHeroBtn", "wait 5",
            "click " + Market + "/m_HeroListParent/SellHeroObj(Clone)/m_SellBtn", "wait 5", Yes, "wait 30",
            "click " + Market + "/m_SellHeroWnd/SellHeroResultWnd(Clone)/m_Box1", "wait 30", "show");
        Assert.Contains("SellHeroResultWnd(Clone)/m_Talk label=\"Text 513\"", screen);
        // Opening box 1 shows 1000 in its tip, and the door window's gold reads 6000 in the same
        // show.
        Assert.Contains("SellHeroResultWnd(Clone)/m_TipText label=\"1000\"", screen);
        Assert.Contains(Door + "/m_Gold label=\"6000\"", screen);
    }

    [Fact]
    public void ResettingTheHireListShowsTheNewList()
    {
        string screen = Run(LoggedIn().Concat(Open).ToArray(), "click " + Door + "/m_TradeBtn", "wait 5",
            "click " + Market + "/m_MercenaryHeroBtn", "wait 5", "click " + Market + "/m_ResetBtn", "wait 5", Yes, "wait 30", "show");
        Assert.Contains(Market + "/m_HeroListParent/SellHeroObj(Clone)[1]/m_HeroName label=\"Hero 10\"", screen);
        // The new list and the star points are read from one show after the reset.
        Assert.Contains(Door + "/m_StarPoint label=\"90\"", screen);
    }

    [Fact]
    public void BuyingGoldUsesATryAndShowsTheNextPrice()
    {
        string screen = Run(LoggedIn().Concat(Open).ToArray(), "click " + Door + "/m_TradeBtn", "wait 5",
            "click " + Market + "/m_BuyGoldBtn", "wait 5", "click " + Market + "/m_BuyMoneyBtn", "wait 5", Yes, "wait 30", "show");
        Assert.Contains(Market + "/m_Times label=\"2\"", screen);
        // After one purchase, the tries label reads 2 and the price label reads 20.
        Assert.Contains(Market + "/m_Price label=\"20\"", screen);
    }

    [Fact]
    public void PrayingShowsTheDaysGift()
    {
        string screen = Run(LoggedIn().Concat(Open).ToArray(), "click " + Door + "/m_PrayerBtn", "wait 5",
            "click " + Door + "/PrayerWnd(Clone)/m_StartBtn", "wait 100", "show");
        Assert.Contains(Door + "/PrayerWnd(Clone)/m_ItemName label=\"Gold Bag\"", screen);
        Assert.Contains(Door + "/PrayerWnd(Clone)/m_NowDay label=\"1/1\"", screen);
        // The day's prayer is done: the button is the finished one.
        Assert.Contains(Door + "/PrayerWnd(Clone)/m_BtnWord sprite=\"FinishPrayer\"", screen);
    }

    [Fact]
    public void TheGodIsNotHungryRightAfterAMeal()
    {
        // The meal time is set one hour past now in ticks, so the food button is absent and the
        // talk is Text 502.
        string screen = Run(LoggedIn(p => p["SelfData"]["lGodFoodTime"] = DateTime.Now.AddHours(1).Ticks).Concat(Open).ToArray(), "show");
        Assert.Contains(Door + "/GodFoodWnd(Clone)/m_Talk label=\"Text 502\"", screen);
        Assert.DoesNotContain(Door + "/GodFoodWnd(Clone)/m_Food", screen);
    }

    [Fact]
    public void FeedingTheGodHandsOutTheMealAndEndsIt()
    {
        // The server's clock stands at 12:30, a meal time. The first tap asks for the meal, ten more hand it out.
        string[] tap = { "click " + Door + "/GodFoodWnd(Clone)/m_Food", "wait 12" };
        // lServerTime holds an offset in ticks from now to 12:30 today: at 10:00 it is 2.5 hours,
        // and at 15:00 it is minus 2.5 hours.
        string screen = Run(LoggedIn(p => p["SelfData"]["lServerTime"] = (DateTime.Today.AddHours(12.5) - DateTime.Now).Ticks).Concat(Open).ToArray(),
            tap.Concat(new[] { "wait 10" }).Concat(Enumerable.Repeat(tap, 10).SelectMany(l => l))
                .Concat(new[] { "click " + Door + "/m_PrayerBtn", "wait 5", "click " + Door + "/m_OpenFoodBtn", "wait 5", "show" }).ToArray());
        Assert.Contains(Door + "/GodFoodWnd(Clone)/m_Talk label=\"Text 502\"", screen);
        Assert.DoesNotContain(Door + "/GodFoodWnd(Clone)/m_Food", screen);
    }

    [Fact]
    public void TheTreasureWheelStopsOnTheServersItem()
    {
        // A player below VIP 1 (no stars ever bought).
        string screen = Run(LoggedIn(p => p["Replies"]["C2M_RequestLoginInLoadData"]["M2C_RequestLoginInLoadData"]["uTotalPoints"] = 0).Concat(Open).ToArray(),
            "click " + Door + "/m_TreasureBtn", "wait 150", "click " + Door + "/FindItemWnd(Clone)/m_StartBtn",
            Until("FindItemWnd(Clone)/GetItemAni(Clone)/m_RuneName label=\"Sword\""), Until(Door + "/FindItemWnd(Clone)/m_NoFreeShow"), "show");
        // The trailing newline matches only the line ending at m_ItemList1, not its children such
        // as m_ItemList1/m_Icon.
        Assert.DoesNotContain(Door + "/FindItemWnd(Clone)/m_ItemList1\n", screen);
    }

    [Fact]
    public void RefreshingTheTreasureWheelShowsTheNewItems()
    {
        string screen = Run(LoggedIn().Concat(Open).ToArray(), "click " + Door + "/m_TreasureBtn", "wait 150",
            "click " + Door + "/FindItemWnd(Clone)/m_UpdateBtn", "wait 5", Yes, "wait 20", "show");
        Assert.Contains(Door + "/FindItemWnd(Clone)/m_ItemList0/m_Icon sprite=\"STAR\"", screen);
        // Star points read 95 after the refresh is confirmed.
        Assert.Contains(Door + "/m_StarPoint label=\"95\"", screen);
    }

    [Fact]
    public void WithoutFreeSearchesTheWheelOffersToBuyActionPoints()
    {
        string screen = Run(LoggedIn(p =>
            {
                JToken data = p["Replies"]["C2M_RequestLoginInLoadData"]["M2C_RequestLoginInLoadData"];
                // With no free searches and the AP full-time ten minutes out, the start button
                // asks to buy AP (tip Text 135).
                data["cFreeFindItemTimes"] = 0;
                data["lFullApTime"] = TimeSpan.FromMinutes(10).Ticks;
            }).Concat(Open).ToArray(), "click " + Door + "/m_TreasureBtn", "wait 150",
            "click " + Door + "/FindItemWnd(Clone)/m_StartBtn", "wait 5", "show", Yes, "wait 20", "show");
        Assert.Contains(Tip + " label=\"Text 135\"", screen);
        // Last is needed because the earlier show also prints the AP label, before the purchase.
        Assert.Contains(Door + "/FindItemWnd(Clone)/m_APNum label=\"21\"", Last(screen));
    }

    [Fact]
    public void AVipFreeSearchSpinsTheWheelWithoutActionPoints()
    {
        // VIP 2 has one free search a day; no ordinary one is left and AP is short.
        string screen = Run(LoggedIn(p =>
            {
                JToken data = p["Replies"]["C2M_RequestLoginInLoadData"]["M2C_RequestLoginInLoadData"];
                // The point total of 300 gives the VIP level that the comment above relies on.
                data["uTotalPoints"] = 300;
                data["cFreeFindItemTimes"] = 0;
                data["lFullApTime"] = TimeSpan.FromMinutes(10).Ticks;
            }).Concat(Open).ToArray(), "click " + Door + "/m_TreasureBtn", "wait 150",
            "click " + Door + "/FindItemWnd(Clone)/m_StartBtn", "wait 10", "show");
        // No AP prompt appears, and the black button is shown after the spin.
        Assert.DoesNotContain(Tip + " label=\"Text 135\"", screen);
        Assert.Contains(Door + "/FindItemWnd(Clone)/m_BlackBtn", screen);
    }

    [Fact]
    public void FindingARuneShowsItAndMovesOnToTheNextMap()
    {
        string screen = Run(LoggedIn(Level5).Concat(Open).ToArray(), "click " + Door + "/m_FindRuneBtn", "wait 5",
            "click " + Rune + "/m_Main_FindTabBtn", "wait 60", "click " + Rune + "/m_Find_FinBtn",
            Until("m_FindRuneArea/RuneAni(Clone)/m_RuneName label=\"Rune 2\""), Until(Rune + "/MoneyCost label=\"4000\""), "show");
        // Gold reads 3000 after the find, while the next map's cost label reads 4000.
        Assert.Contains(Door + "/m_Gold label=\"3000\"", screen);
    }

    [Fact]
    public void ExchangingGodGiftPointsForARune()
    {
        string screen = Run(LoggedIn(p => { Level5(p); p["SelfData"]["nGodGiftPoint"] = 150; }).Concat(Open).ToArray(),
            "click " + Door + "/m_FindRuneBtn", "wait 5", "click " + Rune + "/m_Main_ExchangeTabBtn", "wait 5",
            "click " + Rune + "/RuneExchangeWnd(Clone)/m_RuneList/7003/m_ExchangeShow", "wait 20", "show");
        // 150 points before the exchange and 50 after, so rune 7003 cost 100.
        Assert.Contains(Rune + "/RuneExchangeWnd(Clone)/m_GodGift label=\"50\"", screen);
    }

    [Fact]
    public void SellingARuneTakesItsCardAway()
    {
        string screen = Run(LoggedIn(Level5), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_FindRuneBtn", "wait 5",
            "click " + Mold + "/FindRuneWnd(Clone)/m_Main_SellTabBtn", "wait 20", "click " + Select + "/m_RuneList/7001/m_SellShow", "wait 5",
            Yes, "wait 20", "show");
        Assert.Contains(Tip + " label=\"Text 189\"", screen);
        Assert.DoesNotContain(Select + "/m_RuneList/7001", screen);
        // The rune's row is gone and gold reads 5200 after the sale.
        Assert.Contains(Mold + "/m_Gold label=\"5200\"", screen);
    }

    [Fact]
    public void SellingAWornRuneFirstTakesItOff()
    {
        string screen = Run(LoggedIn(p =>
            {
                Level5(p);
                // lWhoEquipUniqID 11001 marks the rune as worn, and the unload reply returns it
                // without that field.
                p["Replies"]["C2M_RequestRuneData"]["M2C_RuneData"]["RuneData"] = JArray.Parse(
                    "[ { \"lUniqID\": 1001, \"uRuneID\": 7001, \"uLv\": 1, \"lWhoEquipUniqID\": 11001 } ]");
                p["Replies"]["C2M_UnloadRune"] = JObject.Parse(
                    "{ \"M2C_UnloadRune\": { \"RuneData\": { \"lUniqID\": 1001, \"uRuneID\": 7001, \"uLv\": 1 } } }");
            }),
            "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_FindRuneBtn", "wait 5",
            "click " + Mold + "/FindRuneWnd(Clone)/m_Main_SellTabBtn", "wait 20", "click " + Select + "/m_RuneList/7001/m_SellShow", "wait 5",
            "show", Yes, "wait 20", "show");
        Assert.Contains(Tip + " label=\"Text 541\"", screen);
        // The first show has the take-off prompt; after yes, the row stays, with Text 551 on its
        // button and an empty wearer label.
        Assert.Contains(Select + "/m_RuneList/7001/m_SellBtnName label=\"Text 551\"", Last(screen));
        Assert.Contains(Select + "/m_RuneList/7001/m_WhoEquip label=\"\"", Last(screen));
    }

    [Fact]
    public void LevellingUpARuneUsesUpTheOther()
    {
        // Rune ids past the window's filler keys (1-4).
        string screen = Run(LoggedIn(p =>
            {
                Level5(p);
                // Two runes at level 1; the level-up reply raises 1001 to level 2 and lists 1002
                // as used up.
                p["Replies"]["C2M_RequestRuneData"]["M2C_RuneData"]["RuneData"] = JArray.Parse(
                    "[ { \"lUniqID\": 1001, \"uRuneID\": 7001, \"uLv\": 1 }, { \"lUniqID\": 1002, \"uRuneID\": 7002, \"uLv\": 1 } ]");
                p["Replies"]["C2M_LevelUpRune"] = JObject.Parse(
                    "{ \"M2C_LevelUpRune\": { \"Target\": { \"lUniqID\": 1001, \"uRuneID\": 7001, \"uLv\": 2 }, \"Oblations\": [1002] } }");
            }),
            "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_FindRuneBtn", "wait 5",
            "click " + Mold + "/FindRuneWnd(Clone)/m_Main_LevelTabBtn", "wait 20", "click " + Select + "/m_RuneList/7001/m_LevelUpShow", "wait 5",
            "click " + Select + "/m_RuneList/7002/m_LevelUpShow", "wait 5", "click " + Select + "/m_DecideLvUp", "wait 20", "show");
        Assert.Contains(Select + "/m_RuneLv label=\"Lv.2\"", screen);
        // The used-up rune's row is gone, while the target's level label reads Lv.2.
        Assert.DoesNotContain(Select + "/m_RuneList/7002", screen);
    }
}
