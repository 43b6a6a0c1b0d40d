/*
 * Checks that SerializationManager returns the given default for absent keys and reads back saved
 * int, bool, string and list values, keyed by the folder in Application.persistentDataPath. The
 * assembly attribute turns off parallel runs for every test, since they share static game state,
 * the console writer and the save path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void EachSavedKindComesBackFromTheSaveFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid());
        Application.persistentDataPath = folder;
        Assert.Equal(7, SerializationManager.ReadFileInt("coins", 7));
        Assert.True(SerializationManager.ReadFileBool("open", true));
        Assert.Equal("none", SerializationManager.ReadFileString("name", "none"));
        Assert.Null(SerializationManager.ReadFileObject("names", null));

        SerializationManager.SaveFile("coins", 1234);
        SerializationManager.SaveFile("open", false);
        SerializationManager.SaveFile("name", "Brutus");
        SerializationManager.SaveFile("names", new List<string> { "Brutus", "Carlos" });

        // A different folder holds none of the saved keys, so the default 7 comes back.
        Application.persistentDataPath = folder + "-other";
        Assert.Equal(7, SerializationManager.ReadFileInt("coins", 7));
        Application.persistentDataPath = folder;
        Assert.Equal(1234, SerializationManager.ReadFileInt("coins", 7));
        Assert.False(SerializationManager.ReadFileBool("open", true));
        Assert.Equal("Brutus", SerializationManager.ReadFileString("name", "none"));
        Assert.Equal(new List<string> { "Brutus", "Carlos" }, SerializationManager.ReadFileObject("names", null) as List<string>);
        Directory.Delete(folder, true);
    }
}
