// Stand-in for the game's front to Google Play Games services: unlocks the EM_GPGSIds achievement
// of a short name and keeps the best score of each leaderboard, printing each report.
using System;
using System.Collections.Generic;

public class GameServicesManager
{
    public static GameServicesManager instance = new GameServicesManager();

    public readonly HashSet<string> achievements = new HashSet<string>();
    public readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();

    public void ReportAchievement(string achievement)
    {
        string id = achievement switch
        {
            "rich" => EM_GPGSIds.achievement_are_you_rich,
            "tired" => EM_GPGSIds.achievement_you_must_be_tired,
            "king" => EM_GPGSIds.achievement_nobody_can_steal_you,
            "win" => EM_GPGSIds.achievement_your_first_championship,
            _ => null
        };
        if (id == null)
        {
            Console.WriteLine("Play Games: no achievement named " + achievement);
            return;
        }
        Console.WriteLine("Play Games: achievement " + id + (achievements.Add(id) ? " unlocked" : " already unlocked"));
    }

    public void SubmitScore(string leaderboard, int score)
    {
        string id = leaderboard == "survival" ? EM_GPGSIds.leaderboard_defend_the_title : leaderboard;
        int best;
        bestScores.TryGetValue(id, out best);
        bestScores[id] = Math.Max(best, score);
        Console.WriteLine("Play Games: score " + score + " posted to " + id + ", best " + bestScores[id]);
    }
}
