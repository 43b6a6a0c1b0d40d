/*
 * Keeps the menu canvas in step with match and screen events. When a UFE game begins or ends, the
 * guiAux overlay and the on-screen controls are hidden or shown. Each NotifyScreen event rewrites
 * the TitleTop label and rebinds the Button_Options click target. Handlers are added in OnEnable
 * and removed in OnDisable, so they fire only while this component is enabled. Every screen
 * handler finds its objects by name with GameObject.Find, so TitleTop and Button_Options must
 * exist and be active when the event fires. gameMode mirrors UFE.gameMode and is refreshed every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class CanvasManager : MonoBehaviour
{
    Canvas canvas;
	public GameObject guiAux;
    
	public GameMode gameMode;

    GameObject controls;

    void Start()
    {
        canvas = GetComponent<Canvas>();
        // Sorting order 1 draws this canvas above canvases left at the default order 0.
        canvas.sortingOrder = 1;
    }
    void Update()
    {
        gameMode = UFE.gameMode;
    }
    void OnEnable()
    {
        UFE.OnGameBegin += OnGameBegin;
        UFE.OnGameEnds += OnGameEnds;
        NotifyScreen.OnMainScreen += ChangeMainMenu;
        NotifyScreen.OnCharacterScreen += ChangeCharacterSelection;
        NotifyScreen.OnOptionsScreen += ChangeOptionsSelection;
        NotifyScreen.OnCreditsScreen += ChangeCreditsSelection;
        NotifyScreen.OnMultiplayerScreen += ChangeMultiplayerSelection;
    }
    void OnDisable()
    {
        UFE.OnGameBegin -= OnGameBegin;
        UFE.OnGameEnds -= OnGameEnds;
        NotifyScreen.OnMainScreen -= ChangeMainMenu;
        NotifyScreen.OnCharacterScreen -= ChangeCharacterSelection;
        NotifyScreen.OnOptionsScreen -= ChangeOptionsSelection;
        NotifyScreen.OnCreditsScreen -= ChangeCreditsSelection;
        NotifyScreen.OnMultiplayerScreen -= ChangeMultiplayerSelection;

    }
    void OnGameBegin(CharacterInfo player1, CharacterInfo player2, StageOptions stage)
    {
        guiAux.gameObject.SetActive(false);
        // On the first game, this finds the controls instance spawned from the prefab in UFE input
        // options, named after it plus "(Clone)". Later games re-enable the cached object that
        // OnGameEnds hid.
        if(controls == null)
            controls = GameObject.Find(UFE.config.inputOptions.controlFreak2Prefab.name + "(Clone)");
        else
            controls.SetActive(true);

    }
    void OnGameEnds(CharacterInfo winner, CharacterInfo loser)
    {
        // Passes the winner to TournamentManager through a static field before the menu overlay
        // comes back.
        TournamentManager.gameWinner = winner;
        guiAux.gameObject.SetActive(true);
        controls.SetActive(false);
    }
    void ChangeMainMenu()
    {
        // The main menu can be reached while the overlay is hidden, so it is turned back on first.
        if (!guiAux.activeSelf)
        {
            guiAux.gameObject.SetActive(true);
        }

        GameObject.Find("TitleTop").GetComponent<Text>().text = "MENU";
        // Old listeners are removed before adding, so repeated screen changes don't stack
        // handlers. On the main menu the button opens the options screen.
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.AddListener(GoToOptions);
    }
    void ChangeCharacterSelection()
    {
        GameObject.Find("TitleTop").GetComponent<Text>().text = "CHARACTER";
        // On every other screen the same button acts as a back button to the main menu.
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.AddListener(GoToMainMenu);
    }
    void ChangeOptionsSelection()
    {
        GameObject.Find("TitleTop").GetComponent<Text>().text = "OPTIONS";
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.AddListener(GoToMainMenu);

    }
    void ChangeCreditsSelection()
    {
        // The credits event puts the SHOP title on the label.
        GameObject.Find("TitleTop").GetComponent<Text>().text = "SHOP";
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.AddListener(GoToMainMenu);

    }
    void ChangeMultiplayerSelection()
    {
        GameObject.Find("TitleTop").GetComponent<Text>().text = "MULTIPLAYER";
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.RemoveAllListeners();
        GameObject.Find("Button_Options").GetComponent<Button>().onClick.AddListener(GoToMainMenu);

    }
	public void GoToMainMenu () {
		UFE.StartMainMenuScreen ();
	}
    public void GoToOptions()
    {
        UFE.StartOptionsScreen();
    }

}
