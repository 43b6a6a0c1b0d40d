using UnityEngine;

/// <summary>
/// Sits on each UFE menu screen and raises that screen's event when the screen is shown, so the menu
/// canvas can set its title and top button.
/// </summary>
public class NotifyScreen : MonoBehaviour
{
    public enum Screens { Main, Character, Options, Credits, Multiplayer };
    public Screens screen;

    public delegate void EventHandler();
    public static EventHandler OnMainScreen;
    public static EventHandler OnCharacterScreen;
    public static EventHandler OnOptionsScreen;
    public static EventHandler OnCreditsScreen;
    public static EventHandler OnMultiplayerScreen;

    void Start()
    {
        EventHandler handler = null;
        switch (screen)
        {
            case Screens.Main:
                handler = OnMainScreen;
                break;
            case Screens.Character:
                handler = OnCharacterScreen;
                break;
            case Screens.Options:
                handler = OnOptionsScreen;
                break;
            case Screens.Credits:
                handler = OnCreditsScreen;
                break;
            case Screens.Multiplayer:
                handler = OnMultiplayerScreen;
                break;
        }
        if (handler != null)
        {
            handler();
        }
    }
}
