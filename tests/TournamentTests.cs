/*
 * Plays the tournament bracket: its first draw and reuse from the save file, wins up to the
 * championship panel, a loss with its video retry, and restarts. RoundOne reads the eight
 * round-one names fight by fight, A then B, so index pairs 0-1, 2-3, 4-5 and 6-7 are the four
 * first-round fights.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// Job 8: the tournament bracket through its phases 0, 1, 2 and 10, and its restart.
public class TournamentTests : Play
{
    static List<string> RoundOne()
    {
        return Enumerable.Range(1, 4).SelectMany(i => new[] { Text("Round1Fight" + i + "AName"), Text("Round1Fight" + i + "BName") }).ToList();
    }

    // Each round-two side is one of the two fighters of its round-one fight.
    static void AssertRoundTwoDrawnFrom(List<string> drawn)
    {
        // Round2Fight1A is checked as YOU by the caller, so only the other three sides are
        // matched, each against its round-one fight's pair.
        Assert.Contains(Text("Round2Fight1BName"), drawn.GetRange(2, 2));
        Assert.Contains(Text("Round2Fight2AName"), drawn.GetRange(4, 2));
        Assert.Contains(Text("Round2Fight2BName"), drawn.GetRange(6, 2));
    }

    [Fact]
    public void BracketIsDrawnOnceAdvancesWithWinsAndRestartDrawsANewOne()
    {
        Do("click Tournament", "click Select");
        List<string> drawn = RoundOne();
        Assert.Equal("YOU", drawn[0]);
        // Intersect drops duplicates, so a count of 7 needs seven different configured names
        // besides YOU.
        Assert.Equal(7, drawn.Skip(1).Intersect(UFE.config.characters.Select(c => c.characterName)).Count());
        Do("click Button_Options", "click Tournament", "click Select");
        Assert.Equal(drawn, RoundOne());
        Assert.Equal(drawn, SerializationManager.ReadFileObject("TournamentCharacters", null));
        Do("click Fight", "wait 0.5", "win", "click Continue");
        Assert.Equal("YOU", Text("Round2Fight1AName"));
        AssertRoundTwoDrawnFrom(drawn);
        string printed = Do("click Fight", "wait 0.5", "win", "click Continue");
        Assert.True(Shown("WinPanel"));
        Assert.Equal(new[] { "1,500", "10" }, new[] { Text("RewardCoins"), Text("RewardNotes") });
        Assert.Contains("achievement ACHIEVEMENT_ID_YOUR_FIRST_CHAMPIONSHIP", printed);
        Assert.Contains("Analytics: Tournament / Win", printed);
        Do("click Restart");
        // 2,900 fits 1,000 starting coins, two 200 prizes and the 1,500 reward; 30 notes are 20
        // plus the 10 reward.
        Assert.Equal(new[] { "2,900", "30" }, new[] { Text("Coins"), Text("Notes") });
        Assert.Equal(0, Saved("TournamentPhase"));
        Assert.NotEqual(drawn, RoundOne());
        Assert.Equal(RoundOne(), SerializationManager.ReadFileObject("TournamentCharacters", null));
        Assert.False(Shown("WinPanel"));
        drawn = RoundOne();
        Do("click Fight", "wait 0.5", "win", "click Continue");
        AssertRoundTwoDrawnFrom(drawn);
    }

    [Fact]
    public void ALossShowsTheLosePanelAVideoClosesItAndRestartPaysNothing()
    {
        Do("click Tournament", "click Select", "click Fight", "wait 0.5", "lose");
        Assert.True(Shown("LoserPanel") && !Shown("WinnerPanel"));
        // A loss stores phase 10; TryAgain closes the lost panel only when a video is available.
        Assert.Equal(10, Saved("TournamentPhase"));
        Assert.Contains("Analytics: Tournament / Lose", Do("click Continue"));
        Assert.True(Shown("LostPanel"));
        Do("ad off", "click TryAgain");
        Assert.Equal("Sorry, we have no video available.", Text("MsgText"));
        Assert.True(Shown("LostPanel"));
        Do("ad on", "click TryAgain");
        Assert.False(Shown("LostPanel"));
        Do("click Button_Options", "click Tournament", "click Select", "click Restart");
        Assert.Equal(0, Saved("TournamentPhase"));
        // After a loss, Restart resets the phase and pays nothing, leaving 1,000 coins and 20
        // notes.
        Assert.Equal(new[] { "1,000", "20" }, new[] { Text("Coins"), Text("Notes") });
        Assert.False(Shown("LostPanel"));
    }
}
