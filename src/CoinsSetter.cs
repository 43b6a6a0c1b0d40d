/*
 * Shows the saved coin total in this object's Text, refreshing on enable and whenever GuiManager
 * announces a coin change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
{
    Text myText;


    void Awake()
    {
        myText = GetComponent<Text>();
    }
    void OnEnable ()
    {
        SetValue();
        // The handler is removed again in OnDisable, so a disabled label is not updated.
        GuiManager.OnChangeCoins += SetValue;
    }
    void OnDisable ()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }

    void SetValue ()
    {
        // "#,0" adds group separators, e.g. 1234567 as 1,234,567, and shows zero as 0.
        myText.text = GuiManager.coins.ToString("#,0");
    }
}
