/*
 * Builds the game's scenes and UFE screens in code. Register installs Engine.sceneLoader for Menu
 * and TrainingRoom, installs Screen as UFE.screenLoader, and fills UFE.config from Roster. Node,
 * Label, Click and ImageButton create the objects and components. Each builder sets the script
 * fields and button listeners that the scripts read. Screen maps a UFE screen name to its builder,
 * and any name it does not list builds AfterBattle.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the scenes Menu and TrainingRoom, the UFE screens and the UFE roster, with the
/// game's scripts on them and their fields and buttons wired as the editor would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each row holds age, height and description for the shop item at the same index. Roster
    /// unboxes row i for item i, so there must be at least as many rows as GuiManager.items has.
    /// The values must be a boxed int and a boxed float for the casts to succeed.
    /// </summary>
    static readonly object[][] fighters =
    {
        new object[] { 31, 1.88f, "Heavyweight brawler from the docks." },
        new object[] { 27, 1.75f, "Quick counter-puncher." },
        new object[] { 34, 1.93f, "Patient power boxer." },
        new object[] { 29, 1.80f, "Pressure fighter with an iron chin." },
        new object[] { 24, 1.72f, "Fast hands, faster feet." },
        new object[] { 30, 1.85f, "Southpaw with a heavy hook." },
        new object[] { 36, 1.95f, "The old champion returns." },
        new object[] { 26, 1.83f, "Tall jabber who keeps his distance." },
    };

    public static void Register()
    {
        // Any other scene name builds nothing.
        Engine.sceneLoader = scene =>
        {
            if (scene == "Menu")
            {
                Menu();
            }
            else if (scene == "TrainingRoom")
            {
                TrainingRoom();
            }
        };
        UFE.screenLoader = Screen;
        // The roster is built once, here, from GuiManager.items as they are at that moment.
        UFE.config = Roster();
    }

    // The same roster as the shop's items, in their order; costumes and models are prefabs.
    static UFEConfig Roster()
    {
        UFEConfig config = new UFEConfig();
        config.inputOptions.controlFreak2Prefab = Engine.Prefab("TouchControls");
        config.characters = GuiManager.items.Select((item, i) =>
        {
            CharacterInfo fighter = new CharacterInfo();
            // The object name and the display name are both the item name.
            fighter.name = fighter.characterName = item.itemName;
            fighter.age = (int)fighters[i][0];
            fighter.height = (float)fighters[i][1];
            fighter.characterDescription = (string)fighters[i][2];
            fighter.lifePoints = 1000;
            fighter.characterPrefab = Engine.Prefab(item.itemName);
            // Every fighter gets exactly four costumes, from prefabs named item name + "Costume0"
            // through item name + "Costume3". These match the four skin slots in
            // CharacterSelection.
            fighter.alternativeCostumes = Enumerable.Range(0, 4).Select(c => new AltCostume { prefab = Engine.Prefab(item.itemName + "Costume" + c) }).ToArray();
            fighter.moves = new[] { new MoveSetData() };
            fighter.moves[0].basicMoves.idle.clip1 = new AnimationClip { name = item.itemName + "Idle" };
            // Only the fighters at indexes 0, 2, 4 and 6 get a selection animation; the others
            // keep null.
            if (i % 2 == 0)
            {
                fighter.selectionAnimation = new AnimationClip { name = item.itemName + "Select" };
            }
            return fighter;
        }).ToArray();
        return config;
    }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the child's local transform as it is, rather than keeping its
            // world position.
            node.transform.SetParent(parent.transform, false);
        }
        // An object created inactive also keeps all its later children inactive in the hierarchy
        // until it is activated.
        node.SetActive(active);
        return node;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Click(string name, GameObject parent, UnityAction action)
    {
        Button button = Node(name, parent).AddComponent<Button>();
        // A null action leaves the button with no listener; the script that owns the button wires
        // it instead.
        if (action != null)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    static Image ImageButton(string name, GameObject parent)
    {
        Button button = Click(name, parent, null);
        // The Image is returned, and the Button remains reachable through its gameObject.
        return button.gameObject.AddComponent<Image>();
    }

    static void Menu()
    {
        GameObject camera = Node("Main Camera", null);
        camera.tag = "MainCamera";
        // Show prints the camera as "music" because of this AudioSource.
        camera.AddComponent<AudioSource>();

        GameObject canvas = Node("MenuCanvas", null);
        canvas.AddComponent<Canvas>();
        CanvasManager canvasManager = canvas.AddComponent<CanvasManager>();
        // GuiAux holds every menu control below, so CanvasManager reaches them through guiAux.
        GameObject gui = canvasManager.guiAux = Node("GuiAux", canvas);
        Label("TitleTop", gui);
        Click("Button_Options", gui, null);
        Label("Coins", gui).gameObject.AddComponent<CoinsSetter>();
        Label("Notes", gui).gameObject.AddComponent<HardCoinsSetter>();
        GameObject energy = Label("Energy", gui).gameObject;
        energy.AddComponent<EnergySetter>();
        // The Energy label is also clickable, and a click calls Check on an EnergyController added
        // to the same object.
        energy.AddComponent<Button>().onClick.AddListener(energy.AddComponent<EnergyController>().Check);
        MsgManager messages = Node("Messages", gui).AddComponent<MsgManager>();
        // The popup starts hidden and appears only when MsgManager.SendMsg activates it.
        messages.popup = Node("MsgPopup", messages.gameObject, false);
        messages.msgText = Label("MsgText", messages.popup);
        Click("MsgClose", messages.popup, () => messages.popup.SetActive(false));

        // The main menu screen is shown last, once the canvas and its scripts exist to receive the
        // screen's NotifyScreen event.
        UFE.StartMainMenuScreen();
    }

    static void TrainingRoom()
    {
        // The tag lets the walk command find the bag.
        Node("BoxingBag", null).tag = "BoxingBag";
        GameObject ui = Node("Tutorial", null);
        TutorialManager tutorial = ui.AddComponent<TutorialManager>();
        tutorial.tutorialGO = ui;
        string[] steps = { "Move around the bag", "Hold to block", "Tap up", "Tap down", "Swipe right", "Swipe left", "Swipe up", "Swipe down" };
        // This builds eight panels, TutorialPanel0 through TutorialPanel7, in the order of steps,
        // each showing its step's text.
        tutorial.tutorialPhases = steps.Select((step, i) => Label("TutorialPanel" + i, ui, step).gameObject).ToArray();
        tutorial.hitTxt = Label("HitCount", ui);
        // The warning exists from the start but stays hidden until the tutorial shows it.
        tutorial.warningText = Label("Warning", ui, "Get closer to the bag!").gameObject;
        tutorial.warningText.SetActive(false);
        Click("Back", null, () => SceneManager.LoadScene("Menu"));

        // Only with this debug option does the room start a fight by itself. Player 1 keeps its
        // pick or falls back to the first fighter, and player 2 gets the same fighter.
        if (UFE.config.debugOptions.startGameImmediately)
        {
            UFE.SetPlayer1(UFE.GetPlayer1() ?? UFE.config.characters[0]);
            UFE.SetPlayer2(UFE.GetPlayer1());
            UFE.StartGame(0);
        }
    }

    static GameObject Screen(string name)
    {
        switch (name)
        {
            case "MainMenu":
                return MainMenu();
            case "Options":
                return MenuScreen(name, NotifyScreen.Screens.Options);
            case "Credits":
                return Credits();
            case "Multiplayer":
                return Multiplayer();
            case "CharacterSelection":
                return CharacterSelection();
            case "Battle":
                return Battle();
            // Every unlisted name lands here, so a misspelt screen name builds AfterBattle.
            default:
                return AfterBattle();
        }
    }

    static GameObject MenuScreen(string name, NotifyScreen.Screens kind)
    {
        GameObject screen = Node(name, null);
        screen.AddComponent<NotifyScreen>().screen = kind;
        return screen;
    }

    static void Mode(GameMode mode, string screen)
    {
        // The mode is set before the screen is shown, so the new screen's scripts already see it.
        UFE.gameMode = mode;
        UFE.ShowScreen(screen);
    }

    static GameObject MainMenu()
    {
        GameObject screen = MenuScreen("MainMenu", NotifyScreen.Screens.Main);
        Click("Tournament", screen, () => Mode(GameMode.VersusMode, "CharacterSelection"));
        Click("Survival", screen, () => Mode(GameMode.SurvivalMode, "CharacterSelection"));
        Click("Online", screen, () => Mode(GameMode.NetworkGame, "Multiplayer"));
        // Training loads a scene rather than a UFE screen.
        Click("Training", screen, () =>
        {
            UFE.gameMode = GameMode.TrainingRoom;
            SceneManager.LoadScene("TrainingRoom");
        });
        // The Shop button opens the Credits screen, which holds MoreCoinsSetter.
        Click("Shop", screen, () => UFE.ShowScreen("Credits"));
        return screen;
    }

    static GameObject Credits()
    {
        GameObject screen = MenuScreen("Credits", NotifyScreen.Screens.Credits);
        MoreCoinsSetter shop = Node("MoreCoins", screen).AddComponent<MoreCoinsSetter>();
        // Watching a video gives 500; an exchange gives 1000 at a price of 5.
        shop.watchAmount = 500;
        shop.changeAmount = 1000;
        shop.changePrice = 5;
        shop.watchAmountText = Label("WatchAmount", shop.gameObject);
        shop.watchButton = ImageButton("WatchVideo", shop.gameObject);
        shop.changeAmountText = Label("ExchangeAmount", shop.gameObject);
        shop.changeButton = ImageButton("Exchange", shop.gameObject);
        // The price label is a child of the Exchange button.
        shop.changeButtonText = Label("ExchangePrice", shop.changeButton.gameObject);
        return screen;
    }

    // A new online match: neither side has picked yet, and the other side is a player.
    static GameObject Multiplayer()
    {
        GameObject screen = MenuScreen("Multiplayer", NotifyScreen.Screens.Multiplayer);
        Click("FindMatch", screen, () =>
        {
            // Both picks are cleared before the selection screen is built, so it opens with no
            // fighter chosen.
            UFE.SetPlayer1(null);
            UFE.SetPlayer2(null);
            UFE.SetCPU(2, false);
            UFE.ShowScreen("CharacterSelection");
        });
        return screen;
    }

    static GameObject CharacterSelection()
    {
        GameObject screen = MenuScreen("CharacterSelection", NotifyScreen.Screens.Character);
        screen.AddComponent<DefaultCharacterSelectionScreen>().positionPlayer1 = new Vector3(-2, 0, 0);
        CharacterSelectionManager manager = screen.AddComponent<CharacterSelectionManager>();
        GameObject panel = manager.characterSelectionPanel = Node("CharacterPanel", screen);
        ItemArrowSetter carousel = panel.AddComponent<ItemArrowSetter>();
        // The carousel uses the same list as Roster, so carousel index i and character index i are
        // the same fighter.
        carousel.characters = GuiManager.items;
        manager.name = Label("Name", panel);
        manager.age = Label("Age", panel);
        manager.height = Label("Height", panel);
        manager.weight = Label("Description", panel);
        carousel.arrowLeft = Click("ArrowLeft", panel, null);
        carousel.arrowRight = Click("ArrowRight", panel, null);
        // One button fills both fields, and its click goes to GoTournamentScreen.
        manager.select = carousel.selectButton = Click("Select", panel, manager.GoTournamentScreen);
        carousel.unlockPanel = Node("UnlockPanel", panel);
        carousel.unlockButton = Click("Unlock", carousel.unlockPanel, null);
        carousel.buyButton = Click("Buy", carousel.unlockPanel, null);
        // Each price label sits inside its buy button.
        Label("CoinsPrice", carousel.buyButton.gameObject);
        carousel.buyButtonHC = Click("BuyNotes", carousel.unlockPanel, null);
        Label("NotesPrice", carousel.buyButtonHC.gameObject);
        carousel.comingSoonButton = Click("ComingSoon", carousel.unlockPanel, null);
        for (int i = 0; i < 4; i++)
        {
            // The lambdas capture this copy of i. Capturing i itself would give every button the
            // value 4 once the loop ends.
            int skin = i;
            // Child 0 is the unlocked view, child 1 the locked view with its price in child 1.
            GameObject slot = Node("Skin" + i, panel);
            Click("ChooseSkin" + i, slot, () => manager.ChangeSkin(skin));
            GameObject locked = Node("LockedSkin" + i, slot);
            Node("Lock" + i, locked);
            Label("SkinPrice" + i, Click("BuySkin" + i, locked, () => carousel.BuySkin(skin)).gameObject);
            // The Render image is the slot's third child, after the unlocked view and the locked
            // view.
            carousel.skinsImage.Add(Node("Render" + i, slot).AddComponent<Image>());
            carousel.skinsContainers.Add(slot);
            // The same slot objects go into the carousel's list and the manager's list, in the
            // same order.
            manager.skinsSlots.Add(slot);
        }
        manager.tournamentPanel = Bracket(screen, manager);
        return screen;
    }

    static GameObject Bracket(GameObject screen, CharacterSelectionManager manager)
    {
        // The bracket is built inactive and stays hidden until something activates it.
        GameObject panel = Node("TournamentPanel", screen, false);
        TournamentGrid grid = panel.AddComponent<TournamentGrid>();
        // Four first-round fights give eight names in phase1Names, and two second-round fights
        // give four in phase2Names. The final's names go into a list that nothing keeps.
        for (int i = 1; i <= 4; i++)
        {
            grid.phase1.Add(Fight("Round1Fight" + i, panel, grid.phase1Names));
        }
        for (int i = 1; i <= 2; i++)
        {
            grid.phase2.Add(Fight("Round2Fight" + i, panel, grid.phase2Names));
        }
        grid.phase3.Add(Fight("Final", panel, new List<Text>()));
        // The first name is the A side of Round1Fight1.
        grid.phase1Names[0].text = "YOU";
        Click("Fight", panel, manager.GoFight);
        grid.rewardSoft = 1500;
        // The tournament rewards are 1500 coins and 10 notes.
        grid.rewardHard = 10;
        grid.winPanel = Label("WinPanel", panel, "TOURNAMENT WON").gameObject;
        grid.winPanel.SetActive(false);
        // Both reward labels are children of the win panel, so they show and hide with it.
        grid.rewardSoftTxt = Label("RewardCoins", grid.winPanel);
        grid.rewardHardTxt = Label("RewardNotes", grid.winPanel);
        Click("Restart", grid.winPanel, grid.RestartTournament);
        grid.lostPanel = Label("LostPanel", panel, "TOURNAMENT LOST").gameObject;
        grid.lostPanel.SetActive(false);
        Click("TryAgain", grid.lostPanel, grid.TryAgain);
        Click("Restart", grid.lostPanel, grid.RestartTournament);
        return panel;
    }

    // A bracket fight: two slots, each an Image with the fighter's name in child 0 and a mark in child 1.
    static GameObject Fight(string name, GameObject parent, List<Text> names)
    {
        // Each slot has an Image, with the name label as child 0 and a mark as child 1; the mark
        // starts inactive.
        GameObject fight = Node(name, parent);
        foreach (string side in new[] { "A", "B" })
        {
            GameObject slot = Node(name + side, fight);
            slot.AddComponent<Image>();
            names.Add(Label(name + side + "Name", slot));
            Node(name + side + "Mark", slot, false);
        }
        return fight;
    }

    static GameObject Battle()
    {
        GameObject screen = Node("Battle", null);
        screen.AddComponent<SurvivalModeManager>();
        AudienceAnim audience = Node("Audience", screen).AddComponent<AudienceAnim>();
        // The three crowd frames, Crowd1 through Crowd3, all start inactive.
        audience.frames = Enumerable.Range(1, 3).Select(i => Node("Crowd" + i, audience.gameObject, false)).ToList();
        GameObject intro = Node("FightIntro", screen);
        intro.AddComponent<Animation>();
        // The fight intro carries an Animation plus an AnimDelay set to one second.
        intro.AddComponent<AnimDelay>().delay = 1f;
        return screen;
    }

    static GameObject AfterBattle()
    {
        GameObject screen = Node("AfterBattle", null);
        TournamentManager result = screen.AddComponent<TournamentManager>();
        // The prize is 200.
        result.prize = 200;
        result.winnerPanel = Label("WinnerPanel", screen, "YOU WIN").gameObject;
        result.looserPanel = Label("LoserPanel", screen, "YOU LOSE").gameObject;
        result.amount = Label("Prize", screen);
        // Continue calls SetOpenTournament first and only then returns to character selection.
        Click("Continue", screen, () =>
        {
            result.SetOpenTournament();
            UFE.ShowScreen("CharacterSelection");
        });
        return screen;
    }
}
