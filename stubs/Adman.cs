// Stand-in for the game's front to its ad network. A rewarded video is loaded unless the host part
// switches that off; when shown it plays to its end and pays its reward through OnGetReward.
using System;

public class Adman
{
    public static Adman instance = new Adman();

    public delegate void EventHandler();
    public static event EventHandler OnGetReward;

    public bool rewardedAdLoaded = true;

    public bool CheckRewardedAdIsReady()
    {
        return rewardedAdLoaded;
    }

    public void ShowRewardedAd()
    {
        Console.WriteLine("Ads: rewarded video watched");
        if (OnGetReward != null)
        {
            OnGetReward();
        }
    }

    public void HideBanner()
    {
        Console.WriteLine("Ads: banner hidden");
    }
}
