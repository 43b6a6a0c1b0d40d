/*
 * Drives the game through Play's command strings and checks fights from selection to result: the
 * energy charge, the printed line naming each started fight, mirror costumes, online picks, reward
 * panels with saved progress, and survival life carried between fights. Some tests set GuiManager
 * statics or a save file first, so those values are in place before the first click reads them.
 */
using System.Collections.Generic;
using Xunit;

// Jobs 6, 7, 9 and 10: starting fights, online picks, the after-battle screen, survival.
public class FightTests : Play
{
    [Fact]
    public void SelectOpensTheBracketAndFightStartsAgainstItsOpponent()
    {
        Do("click Tournament", "click Select");
        Assert.True(Shown("TournamentPanel") && !Shown("CharacterPanel"));
        // Read before Fight so the printed fight line can be matched against this bracket
        // opponent.
        string opponent = Text("Round1Fight1BName");
        Do("click Fight");
        Assert.Equal("9/10", Text("Energy"));
        string printed = Do("wait 0.5");
        Assert.Contains("UFE: VersusMode fight on Ring_MMA: Brutus vs " + opponent, printed);
        Assert.Contains("(CPU)", printed);
    }

    [Fact]
    public void SurvivalSelectStartsAFightAtOnce()
    {
        Do("click Survival", "click Select");
        Assert.Equal("9/10", Text("Energy"));
        Assert.Contains("UFE: SurvivalMode fight on Ring_MMA: Brutus vs ", Do("wait 0.5"));
    }

    [Fact]
    public void AMirrorMatchGivesTheOpponentCostumeOne()
    {
        // This saved bracket makes Brutus the first opponent, and the player also plays Brutus.
        SerializationManager.SaveFile("TournamentCharacters", new List<string> { "YOU", "Brutus", "Carlos", "Dmitri", "Hector", "Kenji", "Marcus", "Viktor" });
        string printed = Do("click Tournament", "click Select", "click Fight", "wait 0.5");
        Assert.Contains("Brutus vs Brutus in costume 1", printed);
    }

    [Fact]
    public void EnergyIsClampedAtTenAndAFightNeedsOne()
    {
        // 12 shows as 10/10; with 1 point left, Select spends it and reports the tired
        // achievement.
        GuiManager.energy = 12;
        Assert.Equal("10/10", Text("Energy"));
        GuiManager.energy = 1;
        Assert.Contains("achievement ACHIEVEMENT_ID_YOU_MUST_BE_TIRED", Do("click Survival", "click Select"));
        Do("wait 0.5", "lose", "click Continue");
        // At 0 energy Select starts no fight, so nothing printed contains the word, and the popup
        // explains why.
        Assert.DoesNotContain("fight", Do("click Select", "wait 0.5"));
        Assert.Equal("You don't have enough energy", Text("MsgText"));
        Assert.Equal("0/10", Text("Energy"));
    }

    [Fact]
    public void OnlineFightStartsOnRing02OnceBothSidesPicked()
    {
        string printed = Do("click Online", "click FindMatch", "click Select", "wait 0.5");
        Assert.Contains("UFE: player 1 picks Brutus", printed);
        Assert.DoesNotContain("fight", printed);
        // The remote side's pick completes the pair, and only then does the fight start, on Ring02
        // rather than Ring_MMA.
        printed = Do("remote 3", "click Select", "wait 0.5");
        Assert.Contains("UFE: NetworkGame fight on Ring02: Brutus vs Hector", printed);
    }

    [Fact]
    public void AWinPaysThePrizeAdvancesThePhaseAndContinueReopensTheBracket()
    {
        GuiManager.coins = 5000;
        // 4,100 coins after the win fits 5,000 less a 1,100 purchase plus the 200 prize.
        Do("click Tournament", "click ArrowRight", "click Buy", "click BuySkin1", "click ChooseSkin1");
        Do("click Select", "click Fight", "wait 0.5", "win");
        Assert.False(Shown("TouchControls(Clone)"));
        Assert.Equal("200", Text("Prize"));
        Assert.True(Shown("WinnerPanel") && !Shown("LoserPanel"));
        Assert.Equal("4,100", Text("Coins"));
        Assert.Equal(1, Saved("TournamentPhase"));
        Do("click Continue");
        Assert.True(Shown("TournamentPanel") && !Shown("CharacterPanel"));
        // The bracket now fights at phase 1 with the bought character, Carlos, in costume 1.
        Assert.Contains("fight on Ring_MMA: Carlos vs", Do("click Fight", "wait 0.5"));
        Assert.True(Shown("CarlosCostume1(Clone)"));
    }

    [Fact]
    public void SurvivalCarriesLifeAfterAWinAndRestoresItAfterALoss()
    {
        string printed = Do("click Survival", "click Select", "wait 0.5", "life 600", "win");
        // The 600 life left at the win is kept and one win is counted, posted as score 1; coins go
        // from 1,000 to 1,200.
        Assert.Equal(600, Saved("survivalLife"));
        Assert.Equal(1, Saved("survivalTotal"));
        Assert.Contains("score 1 posted to LEADERBOARD_ID_DEFEND_THE_TITLE", printed);
        Assert.True(Shown("WinnerPanel"));
        Assert.Equal("1,200", Text("Coins"));
        Do("click Continue", "click Select", "wait 0.5");
        Assert.Equal(600, UFE.GetPlayer1().currentLifePoints);
        Do("lose");
        // A loss resets the carried life to 1000, and the next survival fight starts with it.
        Assert.Equal(1000, Saved("survivalLife"));
        Assert.True(Shown("LoserPanel") && !Shown("WinnerPanel"));
        Do("click Continue", "click Select", "wait 0.5");
        Assert.Equal(1000, UFE.GetPlayer1().currentLifePoints);
    }

    [Fact]
    public void AFifthSurvivalWinUnlocksKing()
    {
        // Four stored wins make this win the fifth.
        GuiManager.survivalTotal = 4;
        Assert.Contains("achievement ACHIEVEMENT_ID_NOBODY_CAN_STEAL_YOU", Do("click Survival", "click Select", "wait 0.5", "win"));
    }
}
