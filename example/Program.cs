/*
 * Runs the game with no window, driven from standard input. Start prepares the process and the
 * menu, then runs frames until Engine.Frame reports nothing left to do. For each input line, Main
 * takes a Snapshot of the active objects, runs the line through Command, and prints the
 * differences. Content gives an object's readable state, and both the full tree (Show) and the
 * change list (PrintChanges) use it. Engine, UFE and the scripts print their own lines to the same
 * console, so these lines appear among them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads the Menu scene with a save folder, then reads one command a line and prints
/// what changed on screen after each, beside what the engines, the scripts and the services print.
/// </summary>
public static class Program
{
    const string Usage = "Commands: click NAME, wait SECONDS, hit MOVE, life N, win, lose, walk X, ad on|off, remote N, show";

    /// <summary>
    /// Snapshot builds one of these for each active object. The key adds the Text's writes value to
    /// the content, so a Text that is written again counts as changed even when it reads the same.
    /// </summary>
    class Seen
    {
        public string content, key;
        public GameObject parent;
    }

    public static void Main(string[] args)
    {
        // With no argument, saves go to a folder named "save" under the working directory.
        Start(args.Length > 0 ? args[0] : "save");
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The snapshot is taken before the command, so changes are printed even when Command
            // throws partway through.
            Dictionary<GameObject, Seen> before = Snapshot();
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            PrintChanges(before);
        }
    }

    public static void Start(string saveFolder)
    {
        // Makes float.Parse and printed numbers use "." whatever the machine's locale is, so "wait
        // 1.5" always means one and a half seconds.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = saveFolder;
        Scenes.Register();
        // Before the menu loads, there is no game mode and neither player has a fighter.
        UFE.gameMode = GameMode.None;
        UFE.SetPlayer1(null);
        UFE.SetPlayer2(null);
        Adman.instance.rewardedAdLoaded = true;
        SceneManager.LoadScene("Menu");
        // Runs frames while Engine.Frame returns true, so the menu's scripts have settled before
        // the first Show.
        while (Engine.Frame())
        {
        }
    }

    // Each command but wait and show is followed by a frame, and by one more after a scene load.
    public static void Command(string line)
    {
        // The line splits into at most two words: "click Button_Options" gives the command "click"
        // and the argument "Button_Options", and any further spaces stay in the argument. A blank
        // line gives no words and falls through to the usage text.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click":
                GameObject touched = GameObject.Find(argument);
                Button button = touched == null ? null : touched.GetComponent<Button>();
                // This is null both when no object has that name and when the object has no
                // Button.
                if (button == null)
                {
                    Console.WriteLine("Nothing to click named " + argument);
                    return;
                }
                button.onClick.Invoke();
                break;
            case "wait":
                // Parse errors here and on the other number commands throw, and Main turns them
                // into an "Error:" line.
                Engine.Run(float.Parse(argument));
                return;
            case "hit":
                UFE.Hit(argument);
                break;
            case "life":
                // This throws when player 1 has no fighter yet; Main catches and prints it.
                UFE.GetPlayer1().currentLifePoints = float.Parse(argument);
                break;
            case "win":
            case "lose":
                // "win" passes true and "lose" passes false.
                UFE.EndFight(words[0] == "win");
                break;
            case "walk":
                // FindWithTag gives null outside the TrainingRoom, so this command fails there.
                Vector3 bag = GameObject.FindWithTag("BoxingBag").transform.position;
                // With the bag at (0, 0, 0), "walk 2" puts the player at (2, 0, 0): the offset is
                // along x, and y and z are the bag's.
                GameObject.FindWithTag("Player").transform.position = new Vector3(bag.x + float.Parse(argument), bag.y, bag.z);
                break;
            case "ad":
                Adman.instance.rewardedAdLoaded = argument == "on";
                break;
            case "remote":
                // The argument indexes UFE.config.characters from 0; an index out of range throws.
                CharacterInfo pick = UFE.config.characters[int.Parse(argument)];
                // The pick goes to whichever side the local player is not.
                if (UFE.GetLocalPlayer() == 1)
                {
                    UFE.SetPlayer2(pick);
                }
                else
                {
                    UFE.SetPlayer1(pick);
                }
                Console.WriteLine("UFE: the other side picks " + pick.characterName);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine(Usage);
                return;
        }
        // Runs frames until the engine has nothing left, which covers the extra frame a scene load
        // takes.
        while (Engine.Frame())
        {
        }
    }

    static string Content(GameObject gameObject)
    {
        List<string> parts = new List<string>();
        Text text = gameObject.GetComponent<Text>();
        Image image = gameObject.GetComponent<Image>();
        Animator animator = gameObject.GetComponent<Animator>();
        Animation animation = gameObject.GetComponent<Animation>();
        AudioSource music = gameObject.GetComponent<AudioSource>();
        Canvas canvas = gameObject.GetComponent<Canvas>();
        if (text != null)
        {
            parts.Add(text.text);
        }
        if (image != null && image.sprite != null)
        {
            parts.Add("[" + image.sprite.name + "]");
        }
        if (animator != null && animator.clip != null)
        {
            parts.Add("playing " + animator.clip.name);
        }
        if (animation != null && animation.isPlaying)
        {
            parts.Add("playing");
        }
        if (music != null)
        {
            parts.Add(music.loop ? "music, looping" : "music");
        }
        if (canvas != null)
        {
            parts.Add("sorting order " + canvas.sortingOrder);
        }
        // Parts are joined in a fixed order (text, sprite, clip, playing, music, sorting order).
        // For example, a Text "YOU WIN" with sprite "x" gives "YOU WIN [x]". A Text with an empty
        // string gives "", not null.
        return parts.Count == 0 ? null : string.Join(" ", parts);
    }

    static void Show()
    {
        // The roots are the objects with no parent; each one prints its own subtree.
        foreach (GameObject root in Engine.sceneObjects.Where(o => o.transform.parent == null).ToList())
        {
            Show(root, "");
        }
    }

    static void Show(GameObject gameObject, string indent)
    {
        // An inactive object hides its whole subtree, children included.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        string content = Content(gameObject);
        // Each level of depth adds two spaces to the indent.
        Console.WriteLine(indent + gameObject.name + (content == null ? "" : ": " + content));
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Show(gameObject.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    static Dictionary<GameObject, Seen> Snapshot()
    {
        Dictionary<GameObject, Seen> seen = new Dictionary<GameObject, Seen>();
        // Only active objects are recorded, so an object that is deactivated shows up as gone.
        foreach (GameObject gameObject in Engine.sceneObjects.Where(o => o.activeInHierarchy))
        {
            Text text = gameObject.GetComponent<Text>();
            string content = Content(gameObject);
            Transform parent = gameObject.transform.parent;
            seen[gameObject] = new Seen
            {
                content = content,
                key = content + (text != null ? "#" + text.writes : ""),
                parent = parent == null ? null : parent.gameObject
            };
        }
        return seen;
    }

    // Texts and pictures that changed or came into view, then what left the view: an object whose
    // parent came or went with it is not named.
    static void PrintChanges(Dictionary<GameObject, Seen> before)
    {
        Dictionary<GameObject, Seen> after = Snapshot();
        foreach (KeyValuePair<GameObject, Seen> now in after)
        {
            Seen old;
            bool was = before.TryGetValue(now.Key, out old);
            // A new object whose content is exactly "" is skipped, for example an empty Label that
            // was just built.
            if (!was && now.Value.content == "")
            {
                continue;
            }
            // An object that stays but loses all its content prints nothing in this loop.
            if (now.Value.content != null && (!was || old.key != now.Value.key))
            {
                Console.WriteLine(now.Key.name + ": " + now.Value.content);
            }
            else if (!was && (now.Value.parent is null || before.ContainsKey(now.Value.parent)))
            {
                Console.WriteLine("+ " + now.Key.name);
            }
        }
        foreach (KeyValuePair<GameObject, Seen> old in before)
        {
            if (!after.ContainsKey(old.Key) && (old.Value.parent is null || after.ContainsKey(old.Value.parent)))
            {
                Console.WriteLine("- " + old.Key.name);
            }
        }
    }
}
