/*
 * Displays energy as current over maximum in this Text, refreshed on enable and on every
 * GuiManager energy change.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergySetter : MonoBehaviour
{
    Text myText;


    void Awake()
    {
        myText = GetComponent<Text>();
    }
    void OnEnable ()
    {
        SetValue();
        // The value is set before subscribing, so the label is correct even if no change event
        // ever fires.
        GuiManager.OnChangeEnergy += SetValue;
    }
    void OnDisable ()
    {
        GuiManager.OnChangeEnergy -= SetValue;
    }

    void SetValue ()
    {
        // Shows current over max, e.g. "7/10".
        myText.text = GuiManager.energy.ToString() + "/" + GuiManager.energyMax;
    }
}
