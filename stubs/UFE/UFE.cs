// Stand-in for the UFE fighting engine: its config (roster, touch controls prefab, debug options),
// the game mode, the players, CPU and stage of the next fight, its events, and its screens: one at a
// time, each built anew by the loader that the host part registers. StartGame starts the fight after
// its delay; the host part ends it with a winner (EndFight) and reports hits by move name (Hit).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// No fight is simulated. The models are bare copies of the prefabs, and OnGameBegin always gets
/// new, empty stage options. Hit always names player 1, with a blank HitBox and a MoveInfo that
/// holds only the name. All state is static, so it carries over from one game to the next until it
/// is set again.
/// </summary>
public static class UFE
{
    public static UFEConfig config = new UFEConfig();
    public static GameMode gameMode;
    public static int localPlayer = 1;
    public static Func<string, GameObject> screenLoader;

    public delegate void GameBeginHandler(CharacterInfo player1, CharacterInfo player2, StageOptions stage);
    public delegate void GameEndsHandler(CharacterInfo winner, CharacterInfo loser);
    public delegate void HitHandler(HitBox strokeHitBox, MoveInfo move, CharacterInfo player);
    public static event GameBeginHandler OnGameBegin;
    public static event GameEndsHandler OnGameEnds;
    public static event HitHandler OnHit;

    static CharacterInfo player1, player2;
    static readonly bool[] cpu = new bool[3];
    static string stage;
    static GameObject screen, controls;
    static readonly List<GameObject> fighters = new List<GameObject>();

    public static void SetPlayer1(CharacterInfo character)
    {
        player1 = character;
    }

    public static void SetPlayer2(CharacterInfo character)
    {
        player2 = character;
    }

    public static CharacterInfo GetPlayer1()
    {
        return player1;
    }

    public static CharacterInfo GetPlayer2()
    {
        return player2;
    }

    public static void SetCPU(int player, bool cpuToggle)
    {
        cpu[player] = cpuToggle;
    }

    public static void SetStage(string stageName)
    {
        stage = stageName;
    }

    public static int GetLocalPlayer()
    {
        return localPlayer;
    }

    public static void ShowScreen(string name)
    {
        Object.Destroy(screen);
        Engine.Build(() => screen = screenLoader(name));
    }

    public static void StartMainMenuScreen()
    {
        ShowScreen("MainMenu");
    }

    public static void StartOptionsScreen()
    {
        ShowScreen("Options");
    }

    public static void StartGame(float delay)
    {
        Engine.After(delay, null, BeginGame);
    }

    static void BeginGame()
    {
        // Each side fights with its own copy, so a mirror match still has a winner and a loser.
        if (player2 == player1)
        {
            player2 = Object.Instantiate(player1);
        }
        ShowScreen("Battle");
        RemoveFighters();
        if (controls == null)
        {
            controls = Object.Instantiate(config.inputOptions.controlFreak2Prefab);
        }
        foreach (CharacterInfo fighter in new[] { player1, player2 })
        {
            fighter.currentLifePoints = fighter.lifePoints;
            bool costume = fighter == player2 && fighter.isAlt;
            GameObject model = Object.Instantiate(costume ? fighter.alternativeCostumes[fighter.selectedCostume].prefab : fighter.characterPrefab);
            model.tag = fighters.Count == 0 ? "Player" : "Untagged";
            fighters.Add(model);
        }
        Console.WriteLine("UFE: " + gameMode + " fight" + (stage == null ? "" : " on " + stage) + ": " + player1.characterName + " vs "
            + player2.characterName + (player2.isAlt ? " in costume " + player2.selectedCostume : "") + (cpu[2] ? " (CPU)" : ""));
        if (OnGameBegin != null)
        {
            OnGameBegin(player1, player2, new StageOptions());
        }
    }

    public static void EndFight(bool player1Wins)
    {
        if (fighters.Count == 0 || fighters[0] == null)
        {
            Console.WriteLine("UFE: no fight is on");
            return;
        }
        CharacterInfo winner = player1Wins ? player1 : player2;
        Console.WriteLine("UFE: " + winner.characterName + " wins");
        if (OnGameEnds != null)
        {
            OnGameEnds(winner, player1Wins ? player2 : player1);
        }
        RemoveFighters();
        ShowScreen("AfterBattle");
    }

    public static void Hit(string moveName)
    {
        MoveInfo move = new MoveInfo();
        move.name = moveName;
        if (OnHit != null)
        {
            OnHit(new HitBox(), move, player1);
        }
    }

    public static void EndGame()
    {
        RemoveFighters();
        Object.Destroy(controls);
        Object.Destroy(screen);
        Console.WriteLine("UFE: game ended");
    }

    static void RemoveFighters()
    {
        foreach (GameObject fighter in fighters)
        {
            Object.Destroy(fighter);
        }
        fighters.Clear();
    }
}

public class UFEConfig
{
    public CharacterInfo[] characters = new CharacterInfo[0];
    public InputOptions inputOptions = new InputOptions();
    public DebugOptions debugOptions = new DebugOptions();
}

public class InputOptions
{
    public GameObject controlFreak2Prefab;
}

public class DebugOptions
{
    public bool startGameImmediately;
}
