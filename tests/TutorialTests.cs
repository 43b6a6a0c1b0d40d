/*
 * Plays the training tutorial by timed waits, walks and hits, checking which TutorialPanel is
 * shown, the HitCount label and the progress saved under TutorialManager, which is 1 once training
 * starts and 3 at the end.
 */
using Xunit;

// Job 11: the training tutorial; each step counts only its own move.
public class TutorialTests : Play
{
    [Fact]
    public void TutorialShowsItsStepsCountsThreeHitsEachAndEndsSaved()
    {
        string printed = Do("click Training");
        Assert.Contains("UFE: TrainingRoom fight", printed);
        Assert.DoesNotContain("NullReferenceException", printed);
        Assert.Equal(1, Saved("TutorialManager"));
        // Panel 0 appears 2 s after training starts, then each next panel 5 s later.
        Do("wait 1.9");
        Assert.False(Shown("TutorialPanel0"));
        Do("wait 0.1");
        Assert.True(Shown("TutorialPanel0"));
        Do("wait 5");
        Assert.True(Shown("TutorialPanel1") && !Shown("TutorialPanel0"));
        Do("wait 5");
        Assert.True(Shown("TutorialPanel2") && !Shown("TutorialPanel1"));
        Do("walk 8");
        Assert.True(Shown("Warning"));
        Do("walk 2");
        Assert.False(Shown("Warning"));
        string[] moves = { "2_Jab", "1_Cross", "4_Hook", "3_Hook", "5_Upper", "6_Body" };
        for (int step = 0; step < moves.Length; step++)
        {
            // The next step's move, hit between two correct ones, must not count, so two correct
            // hits read 2/3.
            Do("hit " + moves[step], "hit " + moves[(step + 1) % moves.Length], "hit " + moves[step]);
            Assert.Equal("2/3", Text("HitCount"));
            Do("hit " + moves[step]);
            Assert.Equal("3/3", Text("HitCount"));
            Assert.False(Shown("TutorialPanel" + (step + 2)));
            Do("wait 1");
            // A second after the third hit the next step's panel shows, except after the sixth
            // move, which has no following panel.
            Assert.Equal(step < 5, Shown("TutorialPanel" + (step + 3)));
        }
        Do("wait 1");
        Assert.Equal(3, Saved("TutorialManager"));
        Assert.True(Shown("BoxingBag") && !Shown("Tutorial"));
        Assert.DoesNotContain("fight", Do("click Back", "click Training"));
    }

    [Fact]
    public void HitsBeforeTheTimedPanelsGoStraightToTheTapUpStep()
    {
        Do("click Training", "hit 2_Jab");
        Assert.True(Shown("TutorialPanel0"));
        Do("hit 1_Cross");
        // A cross before the timed panels skips to panel 2, whose count is blank until a jab reads
        // 1/3.
        Assert.True(Shown("TutorialPanel2") && !Shown("TutorialPanel0"));
        Assert.Equal("", Text("HitCount"));
        Do("hit 2_Jab");
        Assert.Equal("1/3", Text("HitCount"));
    }
}
