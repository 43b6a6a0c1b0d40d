/*
 * Runs a coin shop panel with two offers: watch a rewarded ad for watchAmount coins, or trade
 * changePrice hard coins for changeAmount coins. The labels and the trade button's sprite are
 * refreshed on enable and on every coin change. The reward handler stays subscribed only while the
 * panel is enabled, and paying out the reward hides the panel.
 */
using System;
using UnityEngine;

// Coins setter for the monetization screen.
public class MoreCoinsSetter : MonoBehaviour
{
    [Header("Watch Setup")]
    public int watchAmount;

    [Header("Change Setup")]
    public int changeAmount;
    public int changePrice;

    [Header("UI References")]
    public UnityEngine.UI.Text watchAmountText;
    public UnityEngine.UI.Image watchButton;
    public UnityEngine.UI.Text changeAmountText;
    public UnityEngine.UI.Image changeButton;
    public UnityEngine.UI.Text changeButtonText;
    
    void Start()
    {
        watchButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(WatchButton);
        changeButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ChangeButton);
    }
    void OnEnable()
    {
        SetValue();
        GuiManager.OnChangeCoins += SetValue;
        Adman.OnGetReward += GetReward;
    }
    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
        Adman.OnGetReward -= GetReward;
    }
    void SetValue()
    {
        // "#,#" groups digits but renders zero as an empty string, unlike "#,0".
        watchAmountText.text = watchAmount.ToString("#,#");
        changeAmountText.text = changeAmount.ToString();

        // Loads the good or bad button sprite from Resources, depending on whether the hard-coin
        // balance covers changePrice.
        if(GuiManager.hardCoins >= changePrice)
        {
            changeButton.sprite = Resources.Load<Sprite>("UIReferences/ButtonGood");
        }
        else
        {
            changeButton.sprite = Resources.Load<Sprite>("UIReferences/ButtonBad");
        }
        changeButtonText.text = changePrice.ToString();
    }

    void WatchButton()
    {
        if(!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }
        AnalyticsManager.instance.SendEvent("GetRewardVideo", "Coins", String.Empty, -1);

        Adman.instance.ShowRewardedAd();
    }
    void GetReward()
    {

        // Pays out for any rewarded-ad event while enabled. Disabling the panel then triggers
        // OnDisable, which unsubscribes it.
        GuiManager.coins += watchAmount;
        MsgManager.SendMsg("Congratulations! You have obtained " + watchAmount.ToString("#,#") + " coins.");
        gameObject.SetActive(false);
    }
    void ChangeButton()
    {
        // With too few hard coins this returns silently. Otherwise hard coins are spent before
        // coins are added, and each set saves and fires its own event.
        if (GuiManager.hardCoins < changePrice)
        {
            return;
        }
        GuiManager.hardCoins -= changePrice;
        GuiManager.coins += changeAmount;
        MsgManager.SendMsg("Congratulations! You have obtained " + changeAmount.ToString("#,#") + " coins.");
    }
}
