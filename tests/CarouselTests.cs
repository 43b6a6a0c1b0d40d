/*
 * The tests click through the fighter selection screen with Do and check the texts, shown objects,
 * saved values and GuiManager state that follow. Each test starts on Brutus at index 0 and moves
 * by arrow clicks, so every expected name, price and button rests on the roster order of the test
 * data. That order is Carlos, Dmitri and Hector at 1 to 3, and Wallace last at 7 of 8.
 */
using UnityEngine;
using Xunit;

// Jobs 2, 3, 4 and 5: the fighter carousel, unlocks, skins bought and chosen.
public class CarouselTests : Play
{
    [Fact]
    public void ArrowsBrowseTheFightersWithTheirDetailsUnlockButtonAndSkins()
    {
        // One step right from Brutus lands on Carlos, who is locked, so the unlock panel replaces
        // Select.
        Do("click Tournament", "click ArrowRight");
        Assert.Equal(1, Saved("CurrentItem"));
        Assert.Equal(new[] { "Carlos", "27", "1.75", "Quick counter-puncher." }, new[] { Text("Name"), Text("Age"), Text("Height"), Text("Description") });
        Assert.True(Shown("UnlockPanel") && !Shown("Select"));
        Assert.Equal("800", Text("CoinsPrice"));
        // Only the first skin can be chosen. The third skin's price of 15 is paid in notes, as the
        // skin purchase test shows.
        Assert.True(Shown("ChooseSkin0") && !Shown("LockedSkin0") && !Shown("ChooseSkin1"));
        Assert.Equal(new[] { "300", "600", "15" }, new[] { Text("SkinPrice1"), Text("SkinPrice2"), Text("SkinPrice3") });
        Assert.Equal("Carlos2", Sprite("Render2"));
    }

    [Fact]
    public void CarouselWrapsAtBothEndsAndShowsTheOneButtonOfEachUnlockMethod()
    {
        // Left from index 0 wraps to 7, and right from 7 wraps back to 0.
        Do("click Tournament", "click ArrowLeft");
        Assert.Equal("Wallace", Text("Name"));
        Assert.Equal(7, Saved("CurrentItem"));
        Do("click ArrowRight");
        Assert.Equal("Brutus", Text("Name"));
        Assert.Equal(0, Saved("CurrentItem"));
        Assert.True(Shown("Select") && !Shown("UnlockPanel"));
        // These are the expected unlock buttons for indices 1 to 7 in turn. Each step asserts that
        // exactly this one of the four is shown.
        string[] buttons = { "Buy", "BuyNotes", "Unlock", "Buy", "BuyNotes", "ComingSoon", "Buy" };
        foreach (string button in buttons)
        {
            Do("click ArrowRight");
            foreach (string each in new[] { "Buy", "BuyNotes", "Unlock", "ComingSoon" })
            {
                Assert.Equal(each == button, Shown(each));
            }
        }
    }

    [Fact]
    public void UnlockingWithCoinsNotesOrAVideoSelectsAndSavesTheFighter()
    {
        // Carlos costs 800 coins, so Coins reading 200 means the test data starts with 1000.
        string printed = Do("click Tournament", "click ArrowRight", "click Buy");
        Assert.Equal("200", Text("Coins"));
        Assert.True(Shown("Select") && !Shown("UnlockPanel"));
        Assert.Equal("Congratulations! You have a new fighter.", Text("MsgText"));
        Assert.Equal("Carlos", GuiManager.GetSelectedBoxer().itemName);
        Assert.Contains("Analytics: Characters / UnlockedByCoins / Carlos", printed);
        Do("click ArrowRight", "click BuyNotes");
        Assert.Equal("10", Text("Notes"));
        Assert.Equal("Dmitri", GuiManager.GetSelectedBoxer().itemName);
        Do("click ArrowRight", "click Unlock");
        Assert.Equal("Hector", GuiManager.GetSelectedBoxer().itemName);
        Assert.True(Shown("Select"));
        // After the program starts again on the same folder, the three unlocks must still hold,
        // while index 4, never bought, stays locked.
        Program.Start(folder);
        Assert.True(GuiManager.items[1].unlocked && GuiManager.items[2].unlocked && GuiManager.items[3].unlocked);
        Assert.False(GuiManager.items[4].unlocked);
    }

    [Fact]
    public void PurchasesAreRefusedWhenCoinsNotesOrAVideoAreMissing()
    {
        // Going left from 0 visits 7 (coins), then 5 (notes) and 3 (video), matching the button
        // table of the wrap test.
        Do("click Tournament", "click ArrowLeft", "click Buy");
        Assert.Equal("Sorry, you don't have enough money", Text("MsgText"));
        Do("click ArrowLeft", "click ArrowLeft", "click BuyNotes");
        Assert.Equal("Sorry, you don't have enough notes", Text("MsgText"));
        Do("click ArrowLeft", "click ArrowLeft", "ad off", "click Unlock");
        Assert.True(Shown("UnlockPanel") && !Shown("Select"));
        // The balances are set directly, low enough that both skin purchases on Hector fail.
        // hardCoins is the balance shown as Notes.
        GuiManager.coins = 100;
        GuiManager.hardCoins = 10;
        Do("click BuySkin3");
        // Skin refusals have their own wording, without the "Sorry" of the fighter refusals above.
        Assert.Equal("You don't have enough notes.", Text("MsgText"));
        Do("click BuySkin1");
        Assert.Equal("You don't have enough coins.", Text("MsgText"));
        Assert.Equal(new[] { "100", "10" }, new[] { Text("Coins"), Text("Notes") });
        Assert.DoesNotContain(GuiManager.items, item => item.unlocked && item.itemName != "Brutus");
        Assert.False(GuiManager.items[3].skins[1].unlocked || GuiManager.items[3].skins[3].unlocked);
    }

    [Fact]
    public void BuyingASkinPaysSlot3InNotesAndTheOthersInCoins()
    {
        // Brutus is unlocked from the start, so his skins can be bought at once. 700 and 5 are the
        // starting balances less the slot 1 price in coins and the slot 3 price in notes.
        string printed = Do("click Tournament", "click BuySkin1", "click BuySkin3");
        Assert.Equal(new[] { "700", "5" }, new[] { Text("Coins"), Text("Notes") });
        Assert.True(Shown("ChooseSkin1") && Shown("ChooseSkin3") && !Shown("LockedSkin1"));
        Assert.True(GuiManager.items[0].skins[3].unlocked);
        Assert.Contains("Analytics: Characters / SkinUnlocked / Brutus / 3", printed);
    }

    [Fact]
    public void ChoosingASkinSavesItPlaysThePreviewAndDressesTheFighter()
    {
        Do("click Tournament", "click BuySkin2", "click ChooseSkin2");
        Assert.Equal(2, Saved("CurrentSkin"));
        // GameObject.Find sees only active objects, so finding the clone also shows that the
        // preview is on screen. For this unlocked fighter it plays BrutusSelect.
        Assert.Equal("BrutusSelect", GameObject.Find("BrutusCostume2(Clone)").GetComponent<Animator>().clip.name);
        // Choosing the skin also swaps the prefab of Brutus's roster entry, which BeginGame
        // instantiates for a fighter not in an alternative costume.
        Assert.Equal("BrutusCostume2", UFE.config.characters[0].characterPrefab.name);
        Do("click ChooseSkin0");
        Assert.True(Shown("BrutusCostume0(Clone)") && !Shown("BrutusCostume2(Clone)"));
        Do("click ArrowRight", "click ChooseSkin0");
        // On Carlos, who is still locked, the preview plays his idle clip rather than a select
        // clip.
        Assert.Equal("CarlosIdle", GameObject.Find("CarlosCostume0(Clone)").GetComponent<Animator>().clip.name);
    }
}
