/*
 * Checks menu behaviour through Play: counters against save data, the title and top button per
 * screen, the shop's video and note exchange, reported achievements and analytics, the energy
 * check and fight-intro timing. A fresh save folder starts at 1,000 coins, 20 notes and full
 * energy.
 */
using UnityEngine;
using Xunit;

// Jobs 1, 12, 13, 14, 15 and 16: counters, overlay, shop, achievements, energy check, animations.
public class MenuTests : Play
{
    [Fact]
    public void CountersShowTheSavedValuesAndFollowEveryChange()
    {
        Assert.Equal(new[] { "1,000", "20", "10/10" }, new[] { Text("Coins"), Text("Notes"), Text("Energy") });
        // Each exchange turns 5 notes into 1,000 coins: four clicks take 20 notes to 0 and 1,000
        // coins to 5,000.
        Do("click Shop", "click Exchange", "click Exchange", "click Exchange", "click Exchange");
        Assert.Equal("5,000", Text("Coins"));
        Assert.Equal("0", Text("Notes"));
        // Starting again on the same folder must reload the changed counters from the save files.
        Program.Start(folder);
        Assert.Equal(new[] { "5,000", "0", "10/10" }, new[] { Text("Coins"), Text("Notes"), Text("Energy") });
    }

    [Fact]
    public void OverlaySetsTitleAndTopButtonPerScreenAndHidesDuringAFight()
    {
        Assert.Equal(1, GameObject.Find("MenuCanvas").GetComponent<Canvas>().sortingOrder);
        Assert.Equal("MENU", Text("TitleTop"));
        // On the menu the top button opens options; elsewhere it returns to the menu, so it is
        // clicked before each new destination.
        Do("click Button_Options");
        Assert.Equal("OPTIONS", Text("TitleTop"));
        Do("click Button_Options", "click Shop");
        Assert.Equal("SHOP", Text("TitleTop"));
        Do("click Button_Options", "click Online");
        Assert.Equal("MULTIPLAYER", Text("TitleTop"));
        Do("click Button_Options");
        Assert.Equal("MENU", Text("TitleTop"));
        Do("click Survival");
        Assert.Equal("CHARACTER", Text("TitleTop"));
        Do("click Select", "wait 0.5");
        // During a fight the overlay is gone and touch controls show; the win swaps them back.
        Assert.False(Shown("GuiAux"));
        Assert.True(Shown("TouchControls(Clone)"));
        Do("win");
        Assert.True(Shown("GuiAux"));
        Assert.False(Shown("TouchControls(Clone)"));
    }

    [Fact]
    public void ShopPaysAVideoAndExchangesNotesForCoins()
    {
        Do("click Shop");
        Assert.Equal("ButtonGood", Sprite("Exchange"));
        Do("click WatchVideo");
        Assert.Equal("1,500", Text("Coins"));
        Assert.False(Shown("MoreCoins"));
        Assert.Equal("Congratulations! You have obtained 500 coins.", Text("MsgText"));
        Do("click Button_Options", "click Shop", "click Exchange");
        Assert.Equal("2,500", Text("Coins"));
        Assert.Equal("15", Text("Notes"));
    }

    [Fact]
    public void ShopRefusesAnExchangeWithoutNotesAndAVideoThatIsNotLoaded()
    {
        // Four notes are short of one 5-note exchange, so the button is ButtonBad and counters
        // stay; with ads off the video pays nothing and opens no popup.
        GuiManager.hardCoins = 4;
        Do("click Shop", "ad off", "click WatchVideo", "click Exchange");
        Assert.Equal("ButtonBad", Sprite("Exchange"));
        Assert.Equal(new[] { "1,000", "4" }, new[] { Text("Coins"), Text("Notes") });
        Assert.True(Shown("MoreCoins"));
        Assert.False(Shown("MsgPopup"));
    }

    [Fact]
    public void RichAchievementAndSelectionAndModeEventsAreReported()
    {
        // 49,500 plus the 500 video reward reaches 50,000.
        GuiManager.coins = 49500;
        Assert.Contains("achievement ACHIEVEMENT_ID_ARE_YOU_RICH", Do("click Shop", "click WatchVideo"));
        string printed = Do("click Button_Options", "click Survival", "click Select");
        Assert.Contains("Analytics: Selection / Brutus", printed);
        Assert.Contains("Analytics: GameMode / SurvivalMode", printed);
    }

    [Fact]
    public void EnergyCheckPrintsTheEnergyOnlyBelowOne()
    {
        // At full energy the check prints nothing; at 0 it prints the value.
        Assert.Equal("", Do("click Energy"));
        GuiManager.energy = 0;
        Assert.Equal("0", Do("click Energy").Trim());
    }

    [Fact]
    public void IntroPlaysOnceAfterItsDelayTheCrowdLoopsAndTheMenuMusicLoops()
    {
        Do("click Survival");
        Assert.True(GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().loop);
        Do("click Select", "wait 0.5");
        Animation intro = GameObject.Find("FightIntro").GetComponent<Animation>();
        // Times after Select: the fight starts by 0.5 s, Crowd1 shows at 1.05 s and Crowd2 at 1.15
        // s, the intro is idle at 1.4 s and playing at 1.5 s, and at 2.75 s only Crowd1 shows.
        Do("wait 0.55");
        Assert.True(Shown("Crowd1") && !Shown("Crowd2"));
        Do("wait 0.1");
        Assert.True(Shown("Crowd2") && !Shown("Crowd1"));
        Do("wait 0.25");
        Assert.False(intro.isPlaying);
        Do("wait 0.1");
        Assert.True(intro.isPlaying);
        Do("wait 1.25");
        Assert.True(Shown("Crowd1") && !Shown("Crowd2") && !Shown("Crowd3"));
    }
}
