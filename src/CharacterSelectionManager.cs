/*
 * Drives the character selection screen: it shows the hovered fighter's details, previews a chosen
 * skin, and starts a match in the way the current game mode requires. The current fighter index
 * lives in ItemArrowSetter.currentItem, which Start finds and which ShowDescription, GoFight,
 * GoTournamentScreen and ChangeSkin all read. The static instance set in Awake lets
 * ItemArrowSetter call ShowDescription after each arrow move. When the saved OpenTournament flag
 * is true, Start restores the saved fighter and skin and jumps to the tournament panel, clearing
 * the flag so that this happens only once.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CharacterSelectionManager:MonoBehaviour
{
	public static CharacterSelectionManager instance;
	
	public Text            name;
	public Text            age;
	public Text            height;
	public Text            weight;
    public Button         select;

    [Header("Skins")]
    public List<GameObject> skinsSlots = new List<GameObject>();

    public GameObject tournamentPanel;
    public GameObject characterSelectionPanel;

    private bool setSkin;

	GameObject gameObjectPlayer1;

    private AudioSource cameraAudioSource;

    DefaultCharacterSelectionScreen  dcss;
    ItemArrowSetter ias;

    void Awake()
    {
        // Assigned in Awake so it is ready before other components' Start and click handlers use
        // it.
        instance = this;
    }
    // Use this for initialization
    void Start ()
    {

        dcss = GetComponent<DefaultCharacterSelectionScreen>();
        // FindObjectOfType returns one match, so the scene should hold a single ItemArrowSetter.
        ias = (ItemArrowSetter)FindObjectOfType(typeof(ItemArrowSetter));
        characterSelectionPanel.SetActive(true);
        tournamentPanel.SetActive(false);
        ShowDescription ();

        // The flag is read and then saved as false, which makes this resume a one-time action. The
        // saved index goes through the currentItem setter, which wraps it and saves it again.
        if (SerializationManager.ReadFileBool("OpenTournament",false))
        {
            SerializationManager.SaveFile("OpenTournament", false);
            ias.currentItem = SerializationManager.ReadFileInt("CurrentItem", 0);
            // Destroys the preview held by DefaultCharacterSelectionScreen, so that only the one
            // ChangeSkin creates remains.
            Destroy(dcss.gameObjectPlayer1);
            ChangeSkin(SerializationManager.ReadFileInt("CurrentSkin", 0));
            GoTournamentScreen();
        }

        #region BackgroundMusic
        // The main camera must carry an AudioSource. Its music is set to loop while this screen is
        // open.
        cameraAudioSource = GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>();
      
        if (!cameraAudioSource.loop)
        {
            cameraAudioSource.loop = true;
        }
        #endregion
    }


	
	public void ShowDescription ()
    {
        // The index is checked against UFE's character array, which is a separate list from
        // ItemArrowSetter.characters. An out-of-range index leaves the labels unchanged.
        if (ias.currentItem < UFE.config.characters.Length && ias.currentItem >= 0)
        {
            name.text   = UFE.config.characters[ias.currentItem].characterName;
            age.text    = UFE.config.characters[ias.currentItem].age.ToString();
            height.text = UFE.config.characters[ias.currentItem].height.ToString();
            // The weight label is filled with the character description.
            weight.text = UFE.config.characters[ias.currentItem].characterDescription;
        }
        // Removes any skin preview made by ChangeSkin, so moving to another fighter leaves no old
        // model behind.
        Destroy(gameObjectPlayer1);

    }

    CharacterInfo opponent;
    public void GoFight ()
    {
        // The opponent is read from the tournament grid in every mode but is used only in versus
        // mode.
        opponent = tournamentPanel.GetComponent<TournamentGrid>().opponent;
        // A fight costs one energy point. With none left, a message is shown and nothing is set
        // up.
        if(GuiManager.energy < 1)
        {
            MsgManager.SendMsg("You don't have enough energy");
            return;
        }

        UFE.SetPlayer1 (UFE.config.characters[ias.currentItem]);

        if (UFE.gameMode == GameMode.VersusMode)
        {
            // Mirror match: the opponent gets costume 1 and the alternate flag. Otherwise the flag
            // is cleared on the shared CharacterInfo.
            if (opponent == UFE.GetPlayer1())
            {
                opponent.selectedCostume = 1;
                opponent.isAlt = true;
                UFE.SetPlayer2(opponent);
            }
            else
            {
                opponent.isAlt = false;
                UFE.SetPlayer2(opponent);
            }
        }
        else
        {
            // Outside versus mode the opponent is any configured character. The int overload of
            // Random.Range excludes its upper bound, so the index stays valid.
            UFE.SetPlayer2(UFE.config.characters[Random.Range(0, UFE.config.characters.Length)]);
        }
        
        AnalyticsManager.instance.SendEvent("Selection", UFE.config.characters[ias.currentItem].characterName, string.Empty, -1);
        AnalyticsManager.instance.SendEvent("GameMode", UFE.gameMode.ToString(), string.Empty, -1);
        // Player 2 is always CPU-controlled and the stage is fixed. Energy is deducted only after
        // all setup calls, right before the game starts.
        UFE.SetCPU(2, true);
        UFE.SetStage ("Ring_MMA");
        GuiManager.energy--;
        UFE.StartGame (0.5f);
	}

	public void GoTournamentScreen ()
    {
        // Versus opens the tournament grid to choose an opponent, survival starts a fight at once,
        // and a network game registers the local player's pick.
        if (UFE.gameMode == GameMode.VersusMode)
        {
            tournamentPanel.SetActive(true);
            characterSelectionPanel.SetActive(false);
            Adman.instance.HideBanner();
        }
        else if(UFE.gameMode == GameMode.SurvivalMode)
        {
            GoFight();
        }
        else if (UFE.gameMode == GameMode.NetworkGame)
        {
            // Each peer fills only its own slot. The match starts only once both player slots are
            // filled.
            if (UFE.GetLocalPlayer() == 1)
            {
                UFE.SetPlayer1(UFE.config.characters[ias.currentItem]);
                dcss.TrySelectCharacter(ias.currentItem, 1);
            }
            else if (UFE.GetLocalPlayer() == 2)
            {
                UFE.SetPlayer2(UFE.config.characters[ias.currentItem]);
                dcss.TrySelectCharacter(ias.currentItem, 2);
            }

            if (UFE.GetPlayer1() != null && UFE.GetPlayer2() != null)
            {
                UFE.SetStage("Ring02");
                UFE.StartGame(0.5f);
            }
            print("Modo online");
        }
		
	}

	public void GoMainMenu ()
    {
        UFE.StartMainMenuScreen();
	}
	
	public void ChangeSkin (int indexSkin)
    {
        // The skin index is saved first so that Start can restore it when resuming into the
        // tournament.
        SerializationManager.SaveFile("CurrentSkin", indexSkin);
        CharacterInfo character = UFE.config.characters[ias.currentItem];
        if (gameObjectPlayer1 != null)
        {
            Destroy(gameObjectPlayer1);
        }

        // Falls back to the idle clip of the first move set when the character has no selection
        // animation.
        AnimationClip clipSelected = character.selectionAnimation != null ? character.selectionAnimation : character.moves[0].basicMoves.idle.clip1;
        
        // Removes UFE's preview, still named after the old prefab, before the new one exists.
        Destroy(GameObject.Find(character.characterPrefab.name + "(Clone)"));
        // indexSkin must be a valid index into the character's alternativeCostumes.
        gameObjectPlayer1 = Instantiate(character.alternativeCostumes[indexSkin].prefab);

     

        // Placed at the screen's player-1 position, turned 180 degrees about Y, and parented to
        // this object with its world position kept.
        gameObjectPlayer1.transform.position = dcss.positionPlayer1;
        gameObjectPlayer1.transform.localRotation = Quaternion.Euler(0, 180, 0);
        gameObjectPlayer1.transform.SetParent(transform, true);

        
        var anim = gameObjectPlayer1.GetComponent<Animator>();

        // Costume prefabs without an Animator get one added, so the override below always has a
        // target.
        if (anim == null)
        {
            anim = gameObjectPlayer1.AddComponent<Animator>();
        }
      

        // The MC_Controller controller is loaded from Resources and its State2 clip is swapped for
        // the chosen animation, so playing State2 plays that clip.
        AnimatorOverrideController overrideController = new AnimatorOverrideController();
        overrideController.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("MC_Controller");
        overrideController["State2"] = clipSelected;
        
               
        anim.avatar = character.avatar;
        anim.applyRootMotion = character.applyRootMotion;
        anim.runtimeAnimatorController = overrideController;
        anim.Play("State2");

        #region Skins
        // Points the character's prefab in UFE's config at the costume, so later spawns from that
        // config use this skin.
        UFE.config.characters[ias.currentItem].characterPrefab = UFE.config.characters[ias.currentItem].alternativeCostumes[indexSkin].prefab;

        setSkin = true;
        #endregion
    }

}
