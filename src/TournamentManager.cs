/*
 * Runs on the result screen after a fight: it hides the on-screen controls, shows the winner or
 * loser panel and pays the prize. In versus mode a win raises the saved "TournamentPhase" by one
 * and a loss sets it to 10; TournamentGrid reads this value to decide what to show. In survival
 * mode GuiManager.survivalOver decides the panel and the payment instead.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;

public class TournamentManager : MonoBehaviour {

	public GameObject winnerPanel;
	public GameObject looserPanel;
	/// <summary>
	/// Static, and compared by reference with UFE.GetPlayer1() in Start, so it must be set before
	/// this screen starts.
	/// </summary>
	public static CharacterInfo gameWinner;
	public static GameObject controls;
	public Text amount;
	public int prize;

    int tournamentPhase;

	// Use this for initialization
	void Start () {
        // Unity adds a "(Clone)" suffix to the names of instantiated copies, so this finds the
        // live instance of the control prefab; if none exists, nothing is hidden.
        controls = GameObject.Find (UFE.config.inputOptions.controlFreak2Prefab.name + "(Clone)");
		if (controls != null) {
			controls.SetActive (false);
		}

        amount.text = prize.ToString();

        if (UFE.GetPlayer1 () == gameWinner) {	
			winnerPanel.SetActive (true);
			looserPanel.SetActive (false);
            // Survival pays in its own block below.
            if (UFE.gameMode != GameMode.SurvivalMode)
            {
                GuiManager.coins += prize;
            }

            if (UFE.gameMode == GameMode.VersusMode)
            {
                tournamentPhase = SerializationManager.ReadFileInt("TournamentPhase", 0);
                // Example: a first win moves 0 to 1, so TournamentGrid shows round two next.
                tournamentPhase = tournamentPhase + 1;
                SerializationManager.SaveFile("TournamentPhase", tournamentPhase);
            }
		} else {		
			winnerPanel.SetActive (false);
			looserPanel.SetActive (true);

            if (UFE.gameMode == GameMode.VersusMode)
            {
                // 10 is the loss value that makes TournamentGrid show its lost panel.
                SerializationManager.SaveFile("TournamentPhase", 10);
            }
        }

        if (UFE.gameMode == GameMode.SurvivalMode)
        {
            if (!GuiManager.survivalOver)
            {
                winnerPanel.SetActive(true);
                looserPanel.SetActive(false);
                GuiManager.coins += prize;
            }
            else
            {
                winnerPanel.SetActive(false);
                looserPanel.SetActive(true);
            }
            
        }


    }

	public void SetOpenTournament ()
	{
        if (UFE.gameMode == GameMode.SurvivalMode)
        {
            return;
        }
        // Survival results never set this flag.
        SerializationManager.SaveFile ("OpenTournament", true);

	}

}
