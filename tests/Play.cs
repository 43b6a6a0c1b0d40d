using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Each test starts the game as the start does, with an empty save folder, and plays it by commands.
public abstract class Play : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "boxing-" + Guid.NewGuid().ToString("N"));
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected Play()
    {
        Console.SetOut(printed);
        Program.Start(folder);
    }

    // Runs the commands and returns what they printed.
    protected string Do(params string[] commands)
    {
        printed.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        return printed.ToString();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static string Sprite(string name)
    {
        return GameObject.Find(name).GetComponent<Image>().sprite.name;
    }

    protected static int Saved(string key)
    {
        return SerializationManager.ReadFileInt(key, -1);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }
    }
}
