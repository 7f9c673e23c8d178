using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    // Job 1: a new save in slot 1 is named, written to its file and the hub loads
    [Fact]
    public void NewSaveIsNamedWrittenAndStarted()
    {
        MainMenu menu = TestWorld.Menu();
        Assert.Equal("Save_Slot_1", menu.slot1Name.text);
        menu.SelectFile1();
        menu.fileNameUI.text = "Ada";
        menu.StartGame();
        Engine.Run(2);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("\"name\":\"Ada\"", File.ReadAllText(Application.dataPath + "/StatsTracker.json"));
    }
}
