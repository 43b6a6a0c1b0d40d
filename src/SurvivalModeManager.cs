/*
 * Carries player one's remaining life from one survival fight to the next through the saved
 * "survivalLife" value: Start loads it into the current life, and GameEnds saves it again after
 * each survival fight and updates the survival counters in GuiManager.
 */
using UnityEngine;

public class SurvivalModeManager : MonoBehaviour
{
    void Start()
    {
        // A missing value reads as 0, which passes this test, so the inner read then falls back to
        // the character's full lifePoints.
        if (SerializationManager.ReadFileInt("survivalLife",0) >= 0)
        {
            UFE.GetPlayer1().currentLifePoints = SerializationManager.ReadFileInt("survivalLife", UFE.GetPlayer1().lifePoints);
        }
    }

    void OnEnable()
    {
        UFE.OnGameEnds += GameEnds;
    }

    void OnDisable()
    {
        UFE.OnGameEnds -= GameEnds;
    }

    void GameEnds(CharacterInfo winner, CharacterInfo loser)
    {
        if (UFE.gameMode == GameMode.SurvivalMode)
        {
            if (winner == UFE.GetPlayer1())
            {
                // The (int) cast drops any fraction of the remaining life before it is saved.
                SerializationManager.SaveFile("survivalLife", (int)UFE.GetPlayer1().currentLifePoints);
                GuiManager.survivalOver = false;
                GuiManager.survivalTotal++;
            }
            else
            {
                GuiManager.survivalOver = true;
                // A loss saves full life, so the next run starts at full health, and survivalOver
                // makes TournamentManager show the loser panel.
                SerializationManager.SaveFile("survivalLife", UFE.GetPlayer1().lifePoints);
            }
            
        }
    }
}
