/*
 * Checks that loading a location writes that scene into the current profile's XML file as
 * currentScene and leaves the location loaded.
 */
using System.IO;
using Assets.Scripts;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LocationStartSavesCurrentSceneIntoTheProfileFile()
    {
        World.Start();
        ProfileManager.Instance.CreateNewProfile("Anna");
        World.Load<Loc_07>("Loc_07");
        string saved = File.ReadAllText(Path.Combine(Constants.SavePath, "Anna.xml"));
        Assert.Contains("<currentScene>Loc_07</currentScene>", saved);
        Assert.Equal("Loc_07", Application.loadedLevelName);
    }
}
