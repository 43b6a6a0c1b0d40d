/*
 * Draws a knockout bracket over three rounds of UI slots and shows it, keeping progress between
 * scenes through SerializationManager keys. Start reads the saved "TournamentPhase", which
 * TournamentManager raises after a versus win or sets to 10 after a loss, and replays the rounds
 * reached so far: Init fills round one, GoPhase1 fills round two, and WinOrLose shows the result
 * panel. Each round step runs in the same order: fill the names, either at random or through
 * ReadData, then set sprites, ChooseOpponent, StoreData and CheckFlags, and finally raise
 * OnChangeNameText. Names are matched to CharacterInfo entries by their first three characters
 * (five in round three), so every name must be at least that long.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class TournamentGrid : MonoBehaviour {


    int tempRandom;
    public List<Image> fights = new List<Image>();
    /// <summary>
    /// Each phase entry is a fight whose children 0 and 1 are its two slots; a slot's child 0 holds
    /// the name Text, and the slot's own Image shows the torneo or torneo-perdido sprite.
    /// </summary>
    public List<GameObject> phase1 = new List<GameObject>();
    public List<GameObject> phase2 = new List<GameObject>();
    public List<GameObject> phase3 = new List<GameObject>();

    /// <summary>
    /// ReadData and StoreData read and write these lists by position; ChooseOpponent uses the entry
    /// at index 1 to pick the opponent.
    /// </summary>
    public List<Text> phase1Names = new List<Text>();
    public List<Text> phase2Names = new List<Text>();

    /// <summary>
    /// Pool for the random draws. Init refills it from UFE.config.characters and removes each
    /// character it draws, so no character is drawn twice.
    /// </summary>
    public List<CharacterInfo> tempChars = new List<CharacterInfo>();
    /// <summary>
    /// ChooseOpponent sets this to the last CharacterInfo whose name matches; if nothing matches it
    /// keeps its old value.
    /// </summary>
    public CharacterInfo opponent;
    /// <summary>
    /// Config indices of the characters shown in the current round, rebuilt by CheckFlags.
    /// </summary>
    List<int> chosenCharIndex = new List<int>();

    List<string> storeSelectedCharacters = new List<string>();
    List<string> storeWinnerCharactersP1 = new List<string>();
    /// <summary>
    /// StoreData(2) appends to this list and then saves it under TournamentWinnersP1.
    /// </summary>
    List<string> storeWinnerCharactersP1Temp = new List<string>();
    string storeWinnerCharacterP2;


    [Header("Win or Lose")]
    public GameObject lostPanel;
    public GameObject winPanel;
    /// <summary>
    /// Shown on the win panel, and added to the GuiManager balances by RestartTournament when the
    /// saved phase is 2.
    /// </summary>
    public int rewardSoft;
    public int rewardHard;
    public Text rewardSoftTxt;
    public Text rewardHardTxt;

    //Delegado, evento, acciones implicitas
    public delegate void EventHandler();
    /// <summary>
    /// The event is static, so every subscriber hears calls from any grid; NotifyChangeNameText
    /// skips the call when nothing is subscribed.
    /// </summary>
    public static EventHandler OnChangeNameText;

    public static void NotifyChangeNameText()
    {
        if (OnChangeNameText != null)
        {
            OnChangeNameText();
        }
    }

    void OnEnable()
    {
        // Adman raises OnGetReward after a rewarded ad, and GetReward then hides the lost panel;
        // unsubscribing in OnDisable stops a disabled grid from reacting.
        Adman.OnGetReward += GetReward;
    }

    void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    // Use this for initialization
    void Start()
    {
        // Both panels start hidden, so only the branch below that matches the saved phase can show
        // one.
        lostPanel.SetActive(false);
        winPanel.SetActive(false);

        // Init always runs first because GoPhase1 reads the round-one names that Init sets.
        Init();
        

        // Saved phase values: 1 means one round was won and shows round two; 2 shows round two
        // plus the win panel; 3 shows only the win panel; 10 means a loss and shows the lost panel
        // over round one. Any other value leaves round one alone.
        if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 1)
        {
            GoPhase1();
        }
        else if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 2)
        {
            GoPhase1();
            WinOrLose(true);
        }
        else if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 10)
        {
            
            WinOrLose(false);
        }
        else if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 3)
        {
            WinOrLose(true);
        }

    }

    public void Init()
    {
        // A fresh tournament (phase 0) gives every round-one slot the torneo sprite.
        if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 0)
        {
            PutTournamentSprite(1);
        }

        // ToList copies the config array, so the removals below leave UFE.config.characters
        // untouched.
        tempChars = UFE.config.characters.ToList<CharacterInfo>();

        //Load selected characters
        if (SerializationManager.ReadFileObject("TournamentCharacters", null) == null)
        {
            //----PHASE 1----
            tempRandom = Random.Range(0, tempChars.Count);
            // In the first fight only slot 1 gets a drawn name; slot 0 keeps whatever the scene
            // gives it.
            phase1[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = tempChars[tempRandom].characterName;
            tempChars.Remove(tempChars[tempRandom]);

            //Other phase 1 fights
            for (int j = 1; j < phase1.Count; j++)
            {
                for (int i = 0; i < 2; i++)
                {
                    tempRandom = Random.Range(0, tempChars.Count);
                    phase1[j].transform.GetChild(i).GetChild(0).GetComponent<Text>().text = tempChars[tempRandom].characterName;
                    tempChars.Remove(tempChars[tempRandom]);
                }
            }
        }
        else
        {
            // When a saved bracket exists it is restored instead, so reopening the scene shows the
            // same names.
            ReadData(1);
        }

        // This must come after the names are filled, because it matches phase1Names[1] against the
        // config.
        ChooseOpponent(1);


        //Store the data
        StoreData(1);

        CheckFlags(1);

        //Send text info
        NotifyChangeNameText();


    }

    private void GoPhase1()
    {
        // Round one counts as won by the player: the first round-two slot is labelled YOU and slot
        // 1 of fight 0 gets the lost sprite.
        phase2[0].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "YOU";
        phase1[0].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");

        //Load the winners of P1
        if (SerializationManager.ReadFileObject("TournamentWinnersP1", null) == null)
        {
            int tempNum;

            for (int i = 1; i < phase1.Count; i++)
            {
                // For each other fight, 0 or 1 picks the winning slot. That slot gets the torneo
                // sprite and its name moves forward: fight 1 goes to phase2[0] slot 1, fight 2 to
                // phase2[1] slot 0, and fight 3 to phase2[1] slot 1. Fights after index 3 are not
                // carried forward.
                tempNum = Random.Range(0, 2);
                phase1[i].transform.GetChild(tempNum).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");

                if (i == 1)
                {
                    phase2[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = phase1[i].transform.GetChild(tempNum).gameObject.transform.GetChild(0).GetComponent<Text>().text;
                }
                else if (i == 2)
                {
                    phase2[1].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = phase1[i].transform.GetChild(tempNum).gameObject.transform.GetChild(0).GetComponent<Text>().text;
                }
                else if (i == 3)
                {
                    phase2[1].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = phase1[i].transform.GetChild(tempNum).gameObject.transform.GetChild(0).GetComponent<Text>().text;
                }
            }

        }
        else
        {
            //Function to call and put the data from the loose
            ReadData(2);
        }

        // Runs after the names are set, and also gives slot 0 of fight 0 the torneo sprite.
        PutTournamentSprite(2);

        ChooseOpponent(2);

        //Store the data
        StoreData(2);

        CheckFlags(2);

        //Send text info
        NotifyChangeNameText();
    }

    private void GoPhase2()
    {

        // Same pattern one round later: the player takes slot 0 of the final, and slot 1 of
        // phase2[0] is marked lost.
        phase3[0].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "YOU";
        phase2[0].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");

        //Load the P2 winner
        if (SerializationManager.ReadFileString("TournamentWinnerP2", string.Empty) == null)
        {
            // temp first picks the losing slot of phase2[1]; the swap below turns it into the
            // winner, and the winner's name goes to slot 1 of the final. Example: temp 0 marks
            // slot 0 lost, becomes 1, and slot 1's name is copied.
            int temp = Random.Range(0, 2);
            phase2[1].transform.GetChild(temp).gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");

            if (temp == 0)
            {
                temp = 1;
            }
            else if (temp == 1)
            {
                temp = 0;
            }

            phase3[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = phase2[1].transform.GetChild(temp).gameObject.transform.GetChild(0).GetComponent<Text>().text;

        }
        else
        {
            //Function to call and put the data from the loose
            ReadData(3);
        }

        // Here the opponent is chosen before the sprites are set; PutTournamentSprite(3) only
        // changes sprites, so this order gives the same result.
        ChooseOpponent(3);

        PutTournamentSprite(3);

        //Store the data
        StoreData(3);

        //Check in characters flags
        CheckFlags(3);

        //Send text info
        NotifyChangeNameText();
    }

    private void WinOrLose(bool won)
    {
        if (won)
        {
            winPanel.SetActive(true);

            // The "#,#" format adds group separators, so 1500 shows as 1,500 in an English
            // culture, and a value of 0 formats as an empty string.
            rewardSoftTxt.text = rewardSoft.ToString("#,#");
            rewardHardTxt.text = rewardHard.ToString("#,#");


            #region GameServices
            // A win reports the achievement "win" and logs a Win event; a loss only logs a Lose
            // event.
            GameServicesManager.instance.ReportAchievement("win");

            #endregion

            #region Analytics
            AnalyticsManager.instance.SendEvent("Tournament", "Win", string.Empty, -1);
            #endregion
        }
        else
        {
            lostPanel.SetActive(true);

            #region Analytics
            AnalyticsManager.instance.SendEvent("Tournament", "Lose", string.Empty, -1);
            #endregion
        }

        
        
    }

    //Function to restart the tournament DELETING ALL THE DATA AND STARTING IN FASE 1
    public void RestartTournament()
    {
        // Rewards are paid only when the saved phase is exactly 2; phase 3 and the loss value 10
        // restart without payment.
        if (SerializationManager.ReadFileInt("TournamentPhase", 0) == 2)
        {
            GuiManager.coins += rewardSoft;
            GuiManager.hardCoins += rewardHard;
        }

        // The phase and the saved bracket are reset before CleanTournament because that method
        // reruns Start, which reads them.
        SerializationManager.SaveFile("TournamentPhase", 0);
        SerializationManager.SaveFile("TournamentCharacters", null);
        SerializationManager.SaveFile("TournamentWinnersP1", null);
        CleanTournament();
    }

    //Function to try again keeping the data
    public void TryAgain()
    {
        // When no rewarded ad is ready, the player gets a message and the lost panel stays up.
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            MsgManager.SendMsg("Sorry, we have no video available.");
            return;
        }
        else
        {
            // GetReward hides the lost panel later, when Adman raises OnGetReward; the saved phase
            // and bracket do not change here.
            Adman.instance.ShowRewardedAd();
        }
    }

    void GetReward()
    {
        // Only the panel is hidden; the saved phase still holds 10.
        lostPanel.SetActive(false);
    }

    //Function to restart the tournament with the data
    private void CleanTournament()
    {
        //P2 
        for (int j = 1; j < phase2.Count; j++)
        {
            for (int i = 0; i < 2; i++)
            {
                phase2[j].transform.GetChild(i).GetChild(0).GetComponent<Text>().text = string.Empty;
                phase2[j].transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }
        // Fight 0 of round two is reset on its own: both names are cleared and both slots get the
        // lost sprite.
        phase2[0].transform.GetChild(0).GetChild(0).GetComponent<Text>().text = string.Empty;
        phase2[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = string.Empty;
        phase2[0].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");
        phase2[0].transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");
        phase2[0].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);



        // Start hides both panels and redraws round one. RestartTournament removed the saved names,
        // so Init draws a new first-round bracket.
        Start();
    }

    //For phase 1, load from serialization manager the tournament opponents that shows in the Init()
    void ReadData(int phase)
    {
        // Phase 1 restores the round-one names and winner marks, phase 2 restores the round-two
        // names, and phase 3 restores the rival in the final.
        if (phase == 1)
        {
            if (SerializationManager.ReadFileObject("TournamentCharacters", null) == null)
            {
                return;
            }
            else
            {
                // The as-cast gives null when the stored object is not a List<string>, and then
                // the names stay as they are; the list must hold at least phase1Names.Count
                // entries.
                storeSelectedCharacters = SerializationManager.ReadFileObject("TournamentCharacters", null) as List<string>;
                if (storeSelectedCharacters != null)
                {
                    for (int i = 0; i < phase1Names.Count; i++)
                    {
                        phase1Names[i].text = storeSelectedCharacters[i];
                    }

                }

                storeWinnerCharactersP1 = SerializationManager.ReadFileObject("TournamentWinnersP1", null) as List<string>;
                if (storeWinnerCharactersP1 == null)
                {
                    return;
                }
                else
                {
                    // A round-one slot gets the winner sprite when its text contains the first
                    // three characters of any saved round-two name.
                    foreach (Text phase1Name in phase1Names)
                    {
                        foreach (string winner in storeWinnerCharactersP1)
                        {
                            if (phase1Name.text.Contains(winner.Substring(0, 3))) //aqui si no es substring no me lo pilla porque lo hace con todo el texto
                            {
                                phase1Name.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");
                            }
                        }
                    }
                    

                }


            }
        }
        else if (phase == 2)
        {
            if (SerializationManager.ReadFileObject("TournamentWinnersP1", null) == null)
            {
                return;
            }
            else
            {
                storeWinnerCharactersP1 = SerializationManager.ReadFileObject("TournamentWinnersP1", null) as List<string>;
                if (storeWinnerCharactersP1 != null)
                {
                    // Names are copied back by position, so the saved order must match
                    // phase2Names.
                    for (int i = 0; i < phase2Names.Count; i++)
                    {
                        phase2Names[i].text = storeWinnerCharactersP1[i];
                    }
                }
            }
        }
        else if (phase == 3)
        {
            if (SerializationManager.ReadFileString("TournamentWinnerP2", string.Empty) == null)
            {
                return;
            }
            else
            {
                // Finds the slot of phase2[1] that contains the saved name, copies its text to
                // slot 1 of the final, and marks the other slot lost.
                storeWinnerCharacterP2 = SerializationManager.ReadFileString("TournamentWinnerP2", string.Empty);

                for (int i = 0; i < 2; i++)
                {
                    if (phase2[1].transform.GetChild(i).gameObject.transform.GetChild(0).GetComponent<Text>().text.Contains(storeWinnerCharacterP2)) //store toma todo el texto del nombre del personaje del anterior Namecanvas, entonces hay que meter un substring
                    {
                        phase3[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text = phase2[1].transform.GetChild(i).gameObject.transform.GetChild(0).GetComponent<Text>().text;
                        //Lógica, mover las dos posiciones del vector, para darle la vuelta y aplicar la misma lógica, que si 0, sea 1 y si 1, 0
                        if (i == 0)
                        {
                            // The return below is needed because i has just been changed, and the
                            // loop must not go on with it.
                            i = 1;
                        }
                        else if (i == 1)
                        {
                            i = 0;
                        }
                        phase2[1].transform.GetChild(i).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo-perdido");
                        return;
                    }
                }

            }

        }

    }

    //Store data each time the player goes to the next phase
    private void StoreData(int phase)
    {
        if (phase == 1)
        {
            // Saves the names shown now, not appended to the list ReadData(1) loaded.
            storeSelectedCharacters.Clear();
            foreach (Text data in phase1Names)
            {
                storeSelectedCharacters.Add(data.text);
            }

            SerializationManager.SaveFile("TournamentCharacters", storeSelectedCharacters);

            print("Characters saved.");
        }
        else if (phase == 2)
        {
            // Appends the round-two names to storeWinnerCharactersP1Temp and saves that list as
            // TournamentWinnersP1, which ReadData(1) and ReadData(2) read back.
            foreach (Text data in phase2Names)
            {
                storeWinnerCharactersP1Temp.Add(data.text);
            }
            SerializationManager.SaveFile("TournamentWinnersP1", storeWinnerCharactersP1Temp);
        }
        else if (phase == 3)
        {
            // Round three saves the full text of the final rival as TournamentWinnerP2.
            SerializationManager.SaveFile("TournamentWinnerP2", phase3[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
        }
    }

    //Choose the character from a specific phase
    private void ChooseOpponent(int phase)
    {
        if (phase == 1)
        {
            // The loop has no break, so when several names contain the prefix, the last match in
            // config order wins. Example: prefix "Abc" matches "Abc" and a later "Abcd", and the
            // result is "Abcd".
            foreach (CharacterInfo info in UFE.config.characters)
            {
                if (info.characterName.Contains(phase1Names[1].text.Substring(0, 3)))
                {
                    opponent = info;
                }
            }
        }
        else if (phase == 2)
        {
            foreach (CharacterInfo info in UFE.config.characters)
            {
                if (info.characterName.Contains(phase2Names[1].text.Substring(0, 3)))
                {
                    opponent = info;
                }
            }
        }
        else if (phase == 3)
        {
            foreach (CharacterInfo info in UFE.config.characters)
            {
                // Round three matches the whole text of the final's slot 1, not a prefix.
                if (info.characterName.Contains(phase3[0].transform.GetChild(1).GetChild(0).GetComponent<Text>().text))
                {
                    opponent = info;
                }
            }
        }
        else
        {
            // Any other phase value falls back to the full text of phase1Names[1].
            foreach (CharacterInfo info in UFE.config.characters)
            {
                if (info.characterName.Contains(phase1Names[1].text))
                {
                    opponent = info;
                }
            }
        }
    }

    //poner los sprites despues de cargar la fase anterior con los datos guardados
    private void PutTournamentSprite(int phase)
    {
        // Phase 1 marks every round-one slot; phase 2 marks the player's slot 0 in fight 0 and
        // every round-two slot; phase 3 marks both slots of the final.
        if (phase == 1)
        {
            foreach (Text phase1Name in phase1Names)
            {
                phase1Name.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");
            }
        }
        else if (phase == 2)
        {
            phase1[0].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");

            foreach (Text phase2Name in phase2Names)
            {
                phase2Name.transform.parent.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");


            }
        }
        else if (phase == 3)
        {
            phase3[0].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");
            phase3[0].transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/torneo");
        }
    }

    //To get the ryu flag flip
    private void CheckFlags(int phase)
    {
        if (phase == 1)
        {
            // Each round clears chosenCharIndex and rebuilds it. For each shown name it adds the
            // first config index whose name contains that prefix, and the break keeps it to one
            // index per name, whereas ChooseOpponent keeps the last match.
            chosenCharIndex.Clear();
            foreach (Text phase1Name in phase1Names)
            {
                for (int i = 0; i < UFE.config.characters.Length; i++)
                {
                    if (UFE.config.characters[i].characterName.Contains(phase1Name.text.Substring(0, 3)))
                    {
                        chosenCharIndex.Add(i);
                        break;
                    }

                }
            }
        }
        else if (phase == 2)
        {
            chosenCharIndex.Clear();
            foreach (Text phase2Name in phase2Names)
            {
                for (int i = 0; i < UFE.config.characters.Length; i++)
                {
                    if (UFE.config.characters[i].characterName.Contains(phase2Name.text.Substring(0, 3)))
                    {
                        chosenCharIndex.Add(i);
                        break;
                    }
                }
            }
        }
        else if (phase == 3)
        {
            chosenCharIndex.Clear();
            Text temp = phase3[0].transform.GetChild(1).GetChild(0).GetComponent<Text>();
            for (int i = 0; i < UFE.config.characters.Length; i++)
            {
                if (UFE.config.characters[i].characterName.Contains(temp.text.Substring(0, 5)))
                {
                    chosenCharIndex.Add(i);
                    break;
                }
            }
        }
    }
}
