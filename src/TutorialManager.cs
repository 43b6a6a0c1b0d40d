/*
 * Leads a new player through a scripted tutorial in the training room, tracking progress in the
 * saved "TutorialManager" value: 0 before the first run, 1 once the scene has been reloaded for
 * it, and 3 when it is done. On a first run, Start reloads TrainingRoom with startGameImmediately
 * on. GameBegin then starts a timed intro (FirstDelay, then TutorialBlock), and every UFE hit
 * calls SwitchPhase(move), which counts hits by the current phase's move. Three matching hits lead
 * through the Delay coroutine to the next panel, and after the last phase EndTutorial saves 3 and
 * reloads the scene. The tutorialPhases panels are indexed by the phases enum value, so the array
 * needs eight entries.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Each value's position equals the index of its panel in tutorialPhases, from movement at 0 to
    /// swipeDown at 7.
    /// </summary>
    public enum phases { movement, block, tapUp, tapDown, swipeRight,swipeLeft,swipeUp,swipeDown};
    /// <summary>
    /// The counter starts at 0, and a phase advances on the hit after the counter reaches this
    /// value, so each phase needs hitToNextPhase + 1 matching hits (3 here).
    /// </summary>
    int hitToNextPhase = 2;
    public bool activate;
    public GameObject[] tutorialPhases;
    public GameObject tutorialGO;
    GameObject boxingBag, player;
    float dist;
    public GameObject warningText;
    int contHit;
    public Text hitTxt;
    /// <summary>
    /// The setter writes the label from the old value before storing the new one. Example:
    /// _contHit++ from 1 shows "2/3"; resetting to 0 from 2 shows "3/3", which Delay replaces with
    /// "0/3" one second later.
    /// </summary>
    public int _contHit
    {
        get {return contHit;}
        set
        {
            hitTxt.text = (contHit + 1).ToString() + "/" + (hitToNextPhase + 1).ToString();
            contHit = value; 
        }
    }

    public phases phase;

    void OnEnable()
    {
        UFE.OnHit += this.Hit;
        UFE.OnGameBegin += GameBegin;
    }

    void OnDisable()
    {
        UFE.OnHit -= this.Hit;
        UFE.OnGameBegin -= GameBegin;
    }

    void Awake()
    {
    }

    void Start()
    {
        // A finished tutorial met with startGameImmediately still on is ended at once, which turns
        // the flag off and reloads TrainingRoom.
        if ((SerializationManager.ReadFileInt("TutorialManager", 0) == 3) && UFE.config.debugOptions.startGameImmediately)
        {
            tutorialGO.SetActive(false);
            EndTutorial();
        }

        // A finished tutorial only hides its root object.
        if (SerializationManager.ReadFileInt("TutorialManager", 0) == 3)
        {
            
            tutorialGO.SetActive(false);
        }
        else if (!UFE.config.debugOptions.startGameImmediately && SerializationManager.ReadFileInt("TutorialManager", 0) == 0)
        {
            // The first run turns the flag on, saves 1 and reloads TrainingRoom; LoadScene
            // finishes after this frame, so the rest of Start still runs.
            UFE.config.debugOptions.startGameImmediately = true;
            SerializationManager.SaveFile("TutorialManager", 1);
            SceneManager.LoadScene("TrainingRoom");
        }

        // Every path ends here with all panels and the counter hidden; FirstDelay and SwitchPhase
        // show them later.
        foreach (GameObject tutorialPhase in tutorialPhases)
        {
            tutorialPhase.SetActive(false);
        }
        hitTxt.gameObject.SetActive(false);
    }

    void EndTutorial()
    {
        UFE.EndGame();
        UFE.config.debugOptions.startGameImmediately = false;
        // Once 3 is saved, Start hides the tutorial and Update disables this component on later
        // runs.
        SerializationManager.SaveFile("TutorialManager", 3);
        SceneManager.LoadScene("TrainingRoom");
    }

    void GameEnds(CharacterInfo winner, CharacterInfo loser){
        UFE.config.debugOptions.startGameImmediately = false;
        UFE.EndGame();
        SceneManager.LoadScene("TrainingRoom");
        print("TutoCompletado");
    }

    void Hit(HitBox strokeHitBox, MoveInfo move, CharacterInfo player)
    {
        // Every UFE hit is passed on, whichever character landed it; only the move name decides
        // whether it counts.
        SwitchPhase(move);
    }

    void GameBegin(CharacterInfo player1, CharacterInfo player2, StageOptions stage){
        // Update does nothing until both of these tag lookups succeed.
        player = GameObject.FindWithTag("Player");
        boxingBag = GameObject.FindWithTag("BoxingBag");
        // Starts the intro: the movement panel appears after 2 s, the block panel 5 s later, and
        // the tapUp panel with its counter 5 s after that.
        Invoke("FirstDelay", 2f);
        Adman.instance.HideBanner();
    }


    void Update()
    {
        if (SerializationManager.ReadFileInt("TutorialManager", 0) == 3)
        {
            // Disabling takes effect after this frame, so the checks below still run once.
            enabled = false;
        }

        // player and boxingBag stay null until GameBegin looks them up by tag.
        if (player == null || boxingBag == null)
        {
            return;
        }
        dist = Vector3.Distance(player.transform.position, boxingBag.transform.position);

        // The warning shows while a counted phase is on screen and the player is more than 5 units
        // from the bag.
        if (dist > 5.0f && hitTxt.gameObject.activeSelf)
        {
            warningText.SetActive(true);
        }
        else
        {
            warningText.SetActive(false);
        }
    }

    IEnumerator Delay(float seconds){
        yield return new WaitForSeconds(seconds);
        // Runs one second after a phase ends: it resets the label and shows the new phase's panel.
        hitTxt.text = "0/" + (hitToNextPhase + 1).ToString();
        SwitchPhase();
    }

    void FirstDelay()
    {
            tutorialPhases[0].SetActive(true);
            // The phase jumps straight to tapUp, so a hit during the intro already runs the tapUp
            // case, which shows that panel and hides the intro panels.
            phase = phases.tapUp;

            Invoke("TutorialBlock", 5f);
    }

    void TutorialBlock()
    {
        tutorialPhases[0].SetActive(false);
        tutorialPhases[1].SetActive(true);
        Invoke("SwitchPhase", 5f);
    }

    void SwitchPhase(MoveInfo move)
    {
        switch (phase)
        {
            // This case runs only if a hit lands before FirstDelay has set the phase.
            case phases.movement:
                if (!tutorialPhases[0].activeSelf)
                {
                    tutorialPhases[0].SetActive(true);
                }
                phase = phases.tapUp;
                break;

            case phases.tapUp:
                if (!tutorialPhases[2].activeSelf)
                {
                    tutorialPhases[2].SetActive(true);
                }
                if (!hitTxt.gameObject.activeSelf)
                {
                    hitTxt.gameObject.SetActive(true);
                }

                CheckIfPanelOn();

                // Moves are recognised by a substring of their name: "2_" here, then "1_", "4_",
                // "3_", "5_" and "6_" in the later cases.
                if (move.name.Contains("2_"))
                {
                    // Hits below the threshold count up; the hit after that hides this panel,
                    // resets the counter and starts Delay, which shows the next panel.
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[2].SetActive(false);
                        _contHit = 0;
                        phase = phases.tapDown;
                        StartCoroutine(Delay(1.0f));
                    }
                }
                
                break;

            case phases.tapDown:
                if (!tutorialPhases[3].activeSelf)
                {
                    tutorialPhases[3].SetActive(true);
                }
                CheckIfPanelOn();

                if (move.name.Contains("1_"))
                {
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }
                    else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[3].SetActive(false);
                        _contHit = 0;
                        phase = phases.swipeRight;
                        StartCoroutine(Delay(1.0f));
                    }
                }
                
                break;

            case phases.swipeRight:
                if (!tutorialPhases[4].activeSelf)
                {
                    tutorialPhases[4].SetActive(true);
                }
                CheckIfPanelOn();

                if (move.name.Contains("4_"))
                {
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }
                    else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[4].SetActive(false);
                        _contHit = 0;
                        phase = phases.swipeLeft;
                        StartCoroutine(Delay(1.0f));
                    }
                }
                
                break;

            case phases.swipeLeft:
                if (!tutorialPhases[5].activeSelf)
                {
                    tutorialPhases[5].SetActive(true);
                }
                CheckIfPanelOn();

                if (move.name.Contains("3_"))
                {
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }
                    else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[5].SetActive(false);
                        _contHit = 0;
                        phase = phases.swipeUp;
                        StartCoroutine(Delay(1.0f));
                    }
                }
                
                break;

            case phases.swipeUp:
                if (!tutorialPhases[6].activeSelf)
                {
                    tutorialPhases[6].SetActive(true);
                }
                CheckIfPanelOn();

                if (move.name.Contains("5_"))
                {
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }
                    else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[6].SetActive(false);
                        _contHit = 0;
                        phase = phases.swipeDown;
                        StartCoroutine(Delay(1.0f));
                    }
                }
                
                break;

            case phases.swipeDown:
                if (!tutorialPhases[7].activeSelf)
                {
                    tutorialPhases[7].SetActive(true);
                }
                CheckIfPanelOn();

                if (move.name.Contains("6_"))
                {
                    if (_contHit < hitToNextPhase)
                    {
                        _contHit++;
                    }
                    else if (_contHit >= hitToNextPhase)
                    {
                        tutorialPhases[7].SetActive(false);
                        _contHit = 0;
                        // The last phase has no next phase, so instead of calling Delay it ends
                        // the tutorial two seconds later.
                        Invoke("EndTutorial", 2.0f);
                        print("Tutorial acabado!");
                    }
                }
                
                break;
        }
    }

    /// <summary>
    /// Shows the current phase's panel without counting; the timed calls use it because they have
    /// no move to check.
    /// </summary>
    void SwitchPhase()
    {
        switch (phase)
        {
            case phases.movement:
                if (!tutorialPhases[0].activeSelf)
                {
                    tutorialPhases[0].SetActive(true);
                }
                phase = phases.tapUp;
                break;

            case phases.tapUp:
                if (!tutorialPhases[2].activeSelf)
                {
                    tutorialPhases[2].SetActive(true);
                }
                if (!hitTxt.gameObject.activeSelf)
                {
                    hitTxt.gameObject.SetActive(true);
                }
                

                CheckIfPanelOn();
                break;

            case phases.tapDown:
                if (!tutorialPhases[3].activeSelf)
                {
                    tutorialPhases[3].SetActive(true);
                }
                CheckIfPanelOn();
                break;

            case phases.swipeRight:
                if (!tutorialPhases[4].activeSelf)
                {
                    tutorialPhases[4].SetActive(true);
                }
                CheckIfPanelOn();
                break;

            case phases.swipeLeft:
                if (!tutorialPhases[5].activeSelf)
                {
                    tutorialPhases[5].SetActive(true);
                }
                CheckIfPanelOn();
                break;

            case phases.swipeUp:
                if (!tutorialPhases[6].activeSelf)
                {
                    tutorialPhases[6].SetActive(true);
                }
                CheckIfPanelOn();
                break;

            case phases.swipeDown:
                if (!tutorialPhases[7].activeSelf)
                {
                    tutorialPhases[7].SetActive(true);
                }
                CheckIfPanelOn();
                break;
        }
    }

    /// <summary>
    /// Hides the movement and block intro panels, so any phase that shows its own panel also clears
    /// any intro panel still on screen.
    /// </summary>
    void CheckIfPanelOn()
    {
        if (tutorialPhases[0].activeSelf)
        {
            tutorialPhases[0].SetActive(false);
        }
        if (tutorialPhases[1].activeSelf)
        {
            tutorialPhases[1].SetActive(false);
        }
    }
}
