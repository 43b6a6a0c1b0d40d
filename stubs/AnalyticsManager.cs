// Stand-in for the game's front to its analytics service: prints each event.
using System;

public class AnalyticsManager
{
    public static AnalyticsManager instance = new AnalyticsManager();

    public void SendEvent(string category, string action, string label, long value)
    {
        Console.WriteLine("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
