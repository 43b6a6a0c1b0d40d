/*
 * Check only prints the energy value when it is below one.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyController : MonoBehaviour
{
	public void Check ()
    {
        if (GuiManager.energy < 1)
        {
            print(GuiManager.energy);
            return;
        }
	}
}
