/*
 * Drives the main menu through click, key and wait commands and checks the printed output, saved
 * settings and visible panels. The first run starts the player on empty settings, so the defaults
 * it writes can be read back from the saved settings file. Other tests set keys before the first
 * run to see how the menu honours them. The tests cover the level list with its locks and rewarded
 * unlock, the sound toggle shared with missions, exit and Escape handling, outside links, and the
 * animated background.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : PlayerTest
{
    /// <summary>
    /// A level counts as locked while its button's first child is active.
    /// </summary>
    static bool Locked(int level) => Any("Level" + level).transform.GetChild(0).gameObject.activeSelf;

    static string Sprite(string name) => Any(name).GetComponent<Image>().sprite.name;

    [Fact]
    public void FirstStartSavesTheDefaultsAndShowsTheMainPanel()
    {
        // The look command prints the shown objects. This is also the first run, so the output
        // begins with the scene load.
        var printed = Run("look");

        Assert.Contains("scene: MainMenu\nad: hide banner\nad: show banner at top\n", printed);
        var saved = File.ReadAllLines("playerprefs.txt");
        // Range(2, 9) yields levels 2 to 10, so every level after the first starts at the locked
        // value 1. The keys are checked exactly as spelled.
        foreach (var line in new[] { "Sound=1", "Removeads=0", "CurrentMission=1", "Socres=0", "RevVideoUnlockNext=1", "TimeOverRewVideo=1" }
            .Concat(Enumerable.Range(2, 9).Select(i => $"Level_{i}=1")))
            Assert.Contains(line, saved);
        Assert.Contains("    MainMenuPanel at", printed);
        Assert.Contains("SoundButton sprite SoundOn ", printed);
        Assert.Equal("0/10", Text("TaskTimer"));
        // The spaces on both sides keep " LevelsPanel " from matching inside LevelsPanel_1 or
        // LevelsPanel_2.
        foreach (var panel in new[] { "LevelsPanel", "LevelsPanel_1", "LevelsPanel_2", "ExitPanel", "LoadingPanel" })
            Assert.DoesNotContain(" " + panel + " ", printed);
    }

    [Fact]
    public void SavedSettingsAreNotOverwrittenByTheDefaults()
    {
        // These keys are written before the first run, so start-up sees them and must keep them
        // instead of writing the defaults.
        PlayerPrefs.SetInt("Sound", 0);
        PlayerPrefs.SetInt("Level_3", 2);
        PlayerPrefs.SetInt("CurrentMission", 4);

        Run("click Play");

        Assert.Equal(new[] { 0, 2, 4 }, new[] { "Sound", "Level_3", "CurrentMission" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Assert.True(AudioListener.pause);
        // Locks follow each level's own key: level 3 opens while level 2 stays locked.
        Assert.False(Locked(3));
        Assert.True(Locked(2));
    }

    [Fact]
    public void PlayCrossExitNoAndYes()
    {
        var printed = Run("click Play");
        Assert.Contains("sound: click\nad: show interstitial\n", printed);
        Assert.True(Shown("LevelsPanel") && Shown("LevelsPanel_1") && Shown("LevelsPanel_2"));
        Assert.False(Shown("MainMenuPanel"));

        // Cross closes only LevelsPanel_2 and leaves the level list showing.
        Run("click Cross");
        Assert.False(Shown("LevelsPanel_2"));
        Assert.True(Shown("LevelsPanel") && Shown("LevelsPanel_1"));

        // Back returns to the main panel, which is where the Exit button is reached.
        Run("click Back", "click Exit");
        Assert.True(Shown("ExitPanel"));
        Run("click No");
        Assert.True(Shown("MainMenuPanel"));
        Assert.False(Shown("ExitPanel"));

        printed = Run("click Exit", "click Yes");
        Assert.EndsWith("quit\n", printed);
        Assert.True(Engine.hasQuit);
    }

    [Fact]
    public void EscapeClosesTheExitDialogThenLeavesTheLevelListElseOpensTheExitDialog()
    {
        Run("click Play");

        // Escape closes the open layer first: the level list goes back to the main panel, the main
        // panel opens the exit dialog, and the exit dialog closes. Each step prints its own exact
        // ad lines.
        Assert.Equal("ad: hide large native\nad: show interstitial: back press\n", Run("key Escape"));
        Assert.True(Shown("MainMenuPanel"));
        Assert.False(Shown("LevelsPanel"));

        Assert.Equal("sound: click\nad: show large native\nad: show interstitial: quit\n", Run("key Escape"));
        Assert.True(Shown("ExitPanel"));
        Assert.False(Shown("MainMenuPanel"));

        Assert.Equal("ad: hide large native\n", Run("key Escape"));
        Assert.False(Shown("ExitPanel"));
        Assert.True(Shown("MainMenuPanel"));
    }

    [Fact]
    public void SoundTurnsOffAndOnWithOneKeyForBothScenes()
    {
        // Switching sound off plays no click, while switching it on does. Both the sprite and the
        // Sound key follow the toggle.
        Assert.DoesNotContain("sound:", Run("click SoundButton"));
        Assert.Equal("SoundOff", Sprite("SoundButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(AudioListener.pause);

        Assert.Equal("sound: click\n", Run("click SoundButton"));
        Assert.Equal("SoundOn", Sprite("SoundButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.False(AudioListener.pause);

        // The mission's S button uses the same Sound key, and a restart reads it back as off.
        StartMission(1);
        Assert.DoesNotContain("sound:", Run("click S"));
        Assert.Equal("SoundOff", Sprite("S"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));

        Run("click PAUSE", "click RESTART");
        Assert.Equal("SoundOff", Sprite("S"));
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void ALockedLevelTakesNoClickAndAnOpenOneLoadsItsMission()
    {
        Run("click Play");
        // An empty output shows the click on a locked level does nothing at all.
        Assert.Equal("", Run("click Level3"));

        PlayerPrefs.SetInt("Level_3", 2);
        var printed = Run("wait 0.02", "click Level3");

        // The output order is ads hidden, click sound, then the mission scene load. The mission's
        // help text and goal counter then use that mission's vehicle count of 20.
        Assert.Contains("ad: hide large native\nad: hide banner\nsound: click\nscene: GamePlay3\n", printed);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentMission"));
        Assert.Contains("Pass 20 vehicles", Text("HelpText3"));
        Assert.Equal("0/20", Text("TaskTimer"));
    }

    [Fact]
    public void ARewardedVideoUnlocksTheNextLockedLevel()
    {
        Run("click Play");
        Assert.Equal("ad: show rewarded video\n", Run("click RewardedVideoUnlockNextLevel"));

        // The first unlock opens level 2 and closes LevelsPanel_2. A second unlock opens level 3
        // and leaves level 4 locked.
        Assert.Equal(2, PlayerPrefs.GetInt("Level_2"));
        Assert.False(Locked(2));
        Assert.False(Shown("LevelsPanel_2"));

        Run("click Back", "click Play", "click RewardedVideoUnlockNextLevel");
        Assert.Equal(2, PlayerPrefs.GetInt("Level_3"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level_4"));
    }

    [Fact]
    public void TheUnlockTakesOnlyTheLowestLockedLevelFromTwoToTen()
    {
        PlayerPrefs.SetInt("Level_3", 2);
        Run("click Play", "click RewardedVideoUnlockNextLevel");
        // With level 3 already open, the unlock takes level 2, the lowest locked one. Levels 2 to
        // 5 then read 2, 2, 1, 1.
        Assert.Equal(new[] { 2, 2, 1, 1 }, Enumerable.Range(2, 4).Select(i => PlayerPrefs.GetInt("Level_" + i)));

        for (int i = 2; i <= 10; i++)
            PlayerPrefs.SetInt("Level_" + i, 2);
        Run("click Back", "click Play", "click RewardedVideoUnlockNextLevel");
        // With levels 2 to 10 all open, there is nothing left to unlock and no key beyond level 10
        // is written.
        Assert.False(PlayerPrefs.HasKey("Level_11"));
    }

    [Fact]
    public void ShareMoreGamesAndRateUs()
    {
        // Share prints an Android send intent with a subject and the game's store link. More and
        // RateUs each print a store page link.
        var printed = Run("click Share", "click More", "click RateUs");

        Assert.Contains("android: startActivity [setAction ACTION_SEND; setType text/plain; putExtra EXTRA_SUBJECT Railroad Crossing Fun Mania Train Simulator 3D : ; "
            + "putExtra EXTRA_TEXT https://play.google.com/store/apps/details?id=com.example.railroad.crossing.trainfun]\n", printed);
        Assert.Contains("url: https://play.google.com/store/apps/developer?id=Example+Studio\n", printed);
        Assert.Contains("url: https://play.google.com/store/apps/details?id=com.example.railroad.crossing.trainfun\n", printed);
    }

    [Fact]
    public void TheMenusBackgroundTrainsCloseAndOpenTheCrossing()
    {
        // With Removeads set to 1, the whole 23 s of menu animation prints no ad lines.
        PlayerPrefs.SetInt("Removeads", 1);
        Run();
        var turned = Rotation("RotImage");
        var printed = Run("wait 23");

        Assert.DoesNotContain("ad:", printed);
        Assert.False(Shown("Panel_Help") || Shown("Panel_Gameplay") || Shown("removeadsss"));
        Assert.Equal("00:30", Text("timer"));
        Assert.NotEqual(turned, Rotation("RotImage"));
        var sky = RenderSettings.skybox.GetFloat("_Rotation");
        Assert.True(sky > 2);
        // At 23 s both background barriers are at their first rotations, with red material and
        // both red lights on. Eight seconds later Barrier1 has turned, its green light replaces
        // the red, and the skybox has rotated further.
        Assert.Equal("(0, 180, 0)", Rotation("Barrier1"));
        Assert.Equal("(0, 0, 0)", Rotation("Barrier2"));
        Assert.Equal("RedMat", Any("Barrier1").transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().material.name);
        Assert.True(Shown("RedLight1") && Shown("RedLight2"));

        Run("wait 8");
        Assert.Equal("(270, 180, 0)", Rotation("Barrier1"));
        Assert.True(Shown("GreenLight1") && !Shown("RedLight1"));
        Assert.True(RenderSettings.skybox.GetFloat("_Rotation") > sky);
    }

    [Fact]
    public void TickClosesHowToPlay()
    {
        // TICK hides the HowToPlay panel.
        Run("click TICK");
        Assert.False(Shown("HowToPlay"));
    }
}
