/*
 * Drives the client through scripted sessions and checks the text it dumps for gear, crafting,
 * item, star-shop and login-gift behaviour. Each test passes a login sequence from LoggedIn,
 * sometimes with JSON edits from Level or OnlyItem, plus command strings ("click", "wait", "type",
 * "show") to Run. It then searches the returned text for full object paths built from the
 * constants below. Where a script has several "show" steps, the text is split on "EffectCamera"
 * and each part is checked separately.
 */
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

public class ItemTests : ClientRun
{
    const string Mold = "GUICamera/Panel/MainScreenEx(Clone)/MoldWnd(Clone)";
    /// <summary>
    /// The sword's card under m_EquipList is what the strengthening, forging, equipping and compose
    /// tests click and read labels from.
    /// </summary>
    const string Sword = Mold + "/m_EquipList/000002001-9";
    const string Pandora = Mold + "/PandoraWnd(Clone)";
    const string UseItem = "GUICamera/Panel/MainScreenEx(Clone)/UseItemWnd(Clone)";
    const string AddStar = "GUICamera/Panel/MainScreenEx(Clone)/AddStarWnd(Clone)";
    const string Tip = "GUICamera/Panel/MainScreenEx(Clone)/TipWnd(Clone)";

    /// <summary>
    /// Nothing changes when Level runs: the returned action writes nLv only when it is invoked on
    /// the JSON. For example, Level(5) sets that field to 5.
    /// </summary>
    static Action<JObject> Level(int nLv)
    {
        return p => p["Replies"]["C2M_RequestPlayerData"]["M2C_PlayerData"]["nLv"] = nLv;
    }

    /// <summary>
    /// Filters the dbItemDatas array down to entries whose uItemID equals the argument, so the item
    /// window lists only that item. If nothing matches, the array ends up empty.
    /// </summary>
    static Action<JObject> OnlyItem(uint uItemID)
    {
        return p =>
        {
            JToken items = p["Replies"]["C2M_RequestItemData"]["M2C_Items"]["dbItemDatas"];
            // The new JArray copies the matches before Replace puts it in the old array's place,
            // so the change is visible through p. An entry without a numeric uItemID makes the
            // cast throw.
            items.Replace(new JArray(items.Where(i => (uint)i["uItemID"] == uItemID)));
        };
    }

    [Fact]
    public void EquippingGearOnAHeroShowsTheWearerOnItsCard()
    {
        // The sword click opens the hero picker (SelectHeroWnd), and choosing the first hero
        // should close it again.
        string screen = Run(LoggedIn(), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Sword + "/m_ClickBtn", "wait 20",
            "click " + Mold + "/SelectHeroWnd(Clone)/m_ObjList/000000001-2", "wait 30", "show");
        Assert.Contains(Sword + "/m_WhoEquip label=\"Hero 1+\"", screen);
        Assert.DoesNotContain("SelectHeroWnd(Clone)", screen);
    }

    [Fact]
    public void StrengtheningRaisesTheLevelBesideTheOldOne()
    {
        // Level(5) is needed here and in the crafting tests, which all start from the same gear
        // screen.
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/OpenStrengtheningWnd", "wait 2",
            "click " + Sword + "/m_ClickBtn", "wait 5", "click " + Mold + "/m_StrengtheningResultWnd/m_EventBtn", "wait 30", "show");
        // The result window shows both levels, and the sword card itself is updated to the new
        // one.
        Assert.Contains(Mold + "/m_StrengtheningResultWnd/m_LvBefor label=\"LV.1\"", screen);
        Assert.Contains(Mold + "/m_StrengtheningResultWnd/m_Lv label=\"LV.2\"", screen);
        Assert.Contains(Sword + "/m_Lv label=\"LV.2\"", screen);
    }

    [Fact]
    public void ForgingRerollsTheQualityAndPlaysTheEffect()
    {
        // After the result window's button, a TipWnd asks for confirmation, and only m_YesBtn goes
        // on with the forge.
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_BtnObj1", "wait 2",
            "click " + Sword + "/m_ClickBtn", "wait 5", "click " + Mold + "/m_MoldResultWnd/m_EventBtn", "wait 3",
            "click " + Tip + "/m_YesBtn", "wait 20", "show");
        // The reroll changes the quality label, and the MoldAni object shows that the effect was
        // spawned.
        Assert.Contains(Sword + "/m_Quality label=\"Text 112\"", screen);
        Assert.Contains(Mold + "/m_MoldResultWnd/m_LongComment", screen);
        Assert.Contains(Mold + "/MoldAni(Clone)", screen);
    }

    [Fact]
    public void ComposingWithASacrificeOpensTheBoxOnItsResult()
    {
        // This script has two "show" steps, so the overlay check looks only at the text before the
        // first split, taken before the compose starts.
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_BtnObj3", "wait 5", "show",
            "click " + Pandora + "/m_SelectItemCollider", "wait 10", "click " + Pandora + "/SelectItemWnd(Clone)/m_ItemList/000005401-9", "wait 40",
            "click " + Pandora + "/m_ItemOblations0", "wait 5", "click " + Pandora + "/SelectItemWnd(Clone)/m_ItemList/000002001-9/m_SelectBtn",
            "click " + Pandora + "/SelectItemWnd(Clone)/m_DecideBtn", "wait 5", "click " + Pandora + "/m_GemShine", "wait 150", "show");
        // The busy overlay is hidden until the compose plays.
        Assert.DoesNotContain(Pandora + "/m_BoxShowAniPlaying", screen.Split("EffectCamera")[0]);
        // These checks search the whole text, so they are met by the last dump, taken after "wait
        // 150".
        Assert.Contains(Pandora + "/m_ResultWnd", screen);
        Assert.Contains(Pandora + "/m_ResultShow sprite=\"SuccessBg\"", screen);
        Assert.Contains(Pandora + "/m_ResultItemName label=\"Sword\"", screen);
    }

    [Fact]
    public void TakingTheLastSacrificeBackLeavesNothingToCompose()
    {
        // The sacrifice slot is opened and the same item's select button clicked a second time,
        // which deselects it before m_GemShine is pressed.
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_BtnObj3", "wait 5",
            "click " + Pandora + "/m_SelectItemCollider", "wait 10", "click " + Pandora + "/SelectItemWnd(Clone)/m_ItemList/000005401-9", "wait 40",
            "click " + Pandora + "/m_ItemOblations0", "wait 5", "click " + Pandora + "/SelectItemWnd(Clone)/m_ItemList/000002001-9/m_SelectBtn",
            "click " + Pandora + "/SelectItemWnd(Clone)/m_DecideBtn", "wait 5",
            "click " + Pandora + "/m_ItemOblations0", "wait 5", "click " + Pandora + "/SelectItemWnd(Clone)/m_ItemList/000002001-9/m_SelectBtn",
            "click " + Pandora + "/SelectItemWnd(Clone)/m_DecideBtn", "wait 5", "click " + Pandora + "/m_GemShine", "wait 10", "show");
        // With no sacrifice left, pressing m_GemShine starts nothing: no busy overlay and no
        // result window.
        Assert.DoesNotContain(Pandora + "/m_BoxShowAniPlaying", screen);
        Assert.DoesNotContain(Pandora + "/m_ResultWnd", screen);
    }

    [Fact]
    public void TheCraftPickerClosedWhileItFillsListsEachCraftItemOnceWhenOpenedAgain()
    {
        // The return click comes straight after the collider click with no wait, so the picker
        // closes while its list is still being filled.
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_EquipBtn", "wait 30", "click " + Mold + "/m_BtnObj3", "wait 5",
            "click " + Pandora + "/m_SelectItemCollider", "click " + Pandora + "/SelectItemWnd(Clone)/m_ReturnBtn", "wait 5",
            "click " + Pandora + "/m_SelectItemCollider", "wait 20", "show");
        Assert.Contains(Pandora + "/SelectItemWnd(Clone)/m_ItemList/000005401-9/m_ItemName label=\"Ore\"", screen);
        Assert.Contains(Pandora + "/SelectItemWnd(Clone)/m_ItemList/000005402-9/m_ItemName label=\"Leather\"", screen);
        // The dump puts a bracketed index after a repeated sibling name, as with
        // RewardObj(Clone)[1] below, so this catches a second Ore entry.
        Assert.DoesNotContain("000005401-9[", screen);
    }

    [Fact]
    public void TheComposeQuestsGoOpensPandoraAndItStays()
    {
        const string Quest = "GUICamera/Panel/MainScreenEx(Clone)/QuestWnd(Clone)";
        string screen = Run(LoggedIn(Level(5)), "click " + Main + "/m_QuestBtn", "wait 10",
            "click " + Quest + "/m_HeroText/m_QuestParent/1-CanNotGet-4/m_GoBtn", "wait 10", "show");
        // The trailing newline matches the window's own line in the dump, not just its children's
        // paths.
        Assert.Contains(Pandora + "\n", screen);
    }

    [Fact]
    public void UsingAnItemPackListsWhatItGave()
    {
        // OnlyItem(5001) leaves a single ItemObj(Clone), so the path to its use button is
        // unambiguous.
        string screen = Run(LoggedIn(OnlyItem(5001)), "click " + Main + "/m_ItemBtn", "wait 30", "click " + UseItem + "/m_ItemList/ItemObj(Clone)/m_UseBtn",
            "wait 2", "click " + Tip + "/m_YesBtn", "wait 30", "show");
        Assert.Contains(UseItem + "/m_ResultWnd/m_ItemList/ItemObjInUseItemResultWnd(Clone)/m_ResultName label=\"Gold Bag\"", screen);
        Assert.Contains(UseItem + "/m_ItemList/ItemObj(Clone)/m_ItemName label=\"Gold Bag\"", screen);
        Assert.DoesNotContain("label=\"Item Pack\"", screen);
        // The confirmation tip still shows the used item's text after the result appears.
        Assert.Contains(Tip + "/m_Text label=\"Item 5001 text\"", screen);
    }

    [Fact]
    public void TheRenameCardRenamesThePlayer()
    {
        // The reply to the rename request is edited to return the same name that is typed into
        // m_ChangeName.
        string screen = Run(LoggedIn(p => { OnlyItem(6002)(p); p["Replies"]["C2M_ChangeName"]["M2C_ChangeName"]["pName"] = "Bea"; }),
            "click " + Main + "/m_ItemBtn", "wait 30", "click " + UseItem + "/m_ItemList/ItemObj(Clone)/m_UseBtn", "wait 2",
            "click " + Tip + "/m_YesBtn", "wait 2", "type " + UseItem + "/m_ChangeName Bea", "click " + UseItem + "/m_ChangeNameBtn", "wait 30",
            "click " + UseItem + "/m_ReturnBtn", "wait 10", "show");
        Assert.Contains(Main + "/m_Name label=\"Bea\"", screen);
    }

    [Fact]
    public void BuyingStarsListsThePricesAndStaysUnpaid()
    {
        // Picking a price shows the prices and the star count but opens no Loading window, so no
        // payment begins.
        string screen = Run(LoggedIn(), "click " + Main + "/m_AddStarBtn", "wait 20", "click " + AddStar + "/m_Price1Obj", "wait 30", "show");
        Assert.Contains(AddStar + "/m_Price1 label=\"Text 4532 100\"", screen);
        Assert.Contains(AddStar + "/m_ProductTitle1 label=\"100Text 117\"", screen);
        Assert.Contains(AddStar + "/m_StarPoint label=\"100\"", screen);
        Assert.DoesNotContain("Loading(Clone)", screen);
    }

    [Fact]
    public void ABoughtSavePointBoxIsClaimedForItsPoints()
    {
        string save = AddStar + "/SavePointWnd(Clone)";
        // The reward button is clicked twice with waits between, first to buy the box and then to
        // claim it, before the bronze box is opened.
        string screen = Run(LoggedIn(), "click " + Main + "/m_AddStarBtn", "wait 20", "click " + AddStar + "/m_DownAreaBtn03ForSavingPoint", "wait 5",
            "click " + save + "/m_RewardArea/RewardObj(Clone)/m_Btn", "wait 30", "click " + save + "/m_RewardArea/RewardObj(Clone)/m_Btn", "wait 60",
            "click " + save + "/m_GetPointWnd/m_BronzeBox", "wait 10", "show");
        // After the claim, the bronze count is 29, the box is gone, and a word effect shows the 12
        // points gained.
        Assert.Contains(save + "/m_GetPointWnd/m_BronzeNumber label=\"29\"", screen);
        Assert.DoesNotContain(save + "/m_GetPointWnd/m_BronzeBox", screen);
        Assert.Contains("WordEffect(Clone)/m_Point label=\"+12\"", screen);
        // The box's card offers what a claim gives.
        Assert.Contains(save + "/m_RewardArea/RewardObj(Clone)[1]/m_GetPoint label=\"12\"", screen);
    }

    [Fact]
    public void ABoughtVipBoxStaysBoughtWhenTheWindowOpensAgain()
    {
        string box = AddStar + "/m_CenterAreaParent/CenterArea(Clone)";
        string screen = Run(LoggedIn(), "click " + Main + "/m_AddStarBtn", "wait 20", "click " + AddStar + "/m_DownAreaBtn02ForVIP", "wait 5",
            "click " + box + "/m_BuyBtn", "wait 5", "click " + Tip + "/m_YesBtn", "wait 20", "click " + AddStar + "/m_ReturnBtn", "wait 10",
            "click " + Main + "/m_AddStarBtn", "wait 20", "click " + AddStar + "/m_DownAreaBtn02ForVIP", "wait 5", "show");
        Assert.Contains(box + "/m_HasBuyShine", screen);
        Assert.DoesNotContain(box + "/m_BuyBtn", screen);
    }

    [Fact]
    public void ClosingTheBulletinBoardGivesTheLoginGiftOnceADay()
    {
        // The first "show" comes right after closing the bulletin board; the board is then
        // reopened from m_SmallBoardBtn and closed again before the second "show".
        string screen = Run(LoggedIn(), "click " + Main + "/m_CloseBtn", "wait 20", "show", "click " + Main + "/LoginGiftWnd(Clone)/m_CloseBtn", "wait 5",
            "click " + Main + "/m_SmallBoardBtn", "wait 5", "click " + Main + "/m_CloseBtn", "wait 20", "show");
        // The part before "EffectCamera" is the first dump and the part after it is the second.
        string[] shows = screen.Split("EffectCamera");
        Assert.Contains(Main + "/LoginGiftWnd(Clone)/m_ItemName label=\"Gold Bag\"", shows[0]);
        Assert.Contains(Main + "/LoginGiftWnd(Clone)/m_Grid/LoginGiftObj(Clone)[1]/m_Comment label=\"Get!\"", shows[0]);
        Assert.DoesNotContain(Main + "/m_BigBoardGameObj", shows[0]);
        // Closing the board a second time on the same day opens no gift window.
        Assert.DoesNotContain("LoginGiftWnd", shows[1]);
    }
}
