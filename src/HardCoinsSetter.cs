/*
 * Mirrors the saved hard-coin balance into this Text with grouped digits, updating on enable and
 * on each hard-coin change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardCoinsSetter : MonoBehaviour
{
    Text myText;


    void Awake()
    {
        myText = GetComponent<Text>();
        
    }
    void OnEnable ()
    {
        SetValue();
        GuiManager.OnChangeHardCoins += SetValue;
    }
    void OnDisable ()
    {
        GuiManager.OnChangeHardCoins -= SetValue;
    }

    void SetValue ()
    {
        myText.text = GuiManager.hardCoins.ToString("#,0");
    }
}
