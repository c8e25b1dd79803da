/*
 * Drives the menu scene through the Menu helper and checks three things: its drawn screen text,
 * the PlayerPrefs it writes, and the lines it prints. Each test builds a fresh Menu, which writes
 * a temporary prefs file, points PLAYERPREFS_FILE at it, sets Application.platform, redirects
 * Console and loads the scene. The test then either clicks drawn controls by their text or calls
 * MainMenuGUI.SP directly and runs a frame. That setup and statics such as
 * MINEVELAdcolony.SP.videoReady and AssetBundleLoader.cars are process-wide, so parallel test runs
 * are turned off, and tests that change such a static put it back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    // Jobs

    [Fact]
    public void StartRestoresTheLastLevelOptionsAndScores()
    {
        // Menu turns each space into a tab, so every line is one key and its value. Two challenge_
        // keys set to 1 are expected to show as 2 completed.
        Menu menu = new Menu("lastLevelToLoad 3\nvolume 0\nuseSlide 0\nbestscore3 1234\nchallenge_3_1 1\nchallenge_2_4 1");
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("GUITexture \"greenBGImage\" alpha 1", menu.Screen);
        Assert.Contains("\"Challenges completed: 2 of 18\\nBest score: 1234\"", menu.Screen);
        menu.Click("Options");
        // Collects the word after each "Toggle" in screen order, one state per option toggle.
        Assert.Equal("off on on off", string.Join(" ", Regex.Matches(menu.Screen, "Toggle (\\w+)").Select(m => m.Groups[1].Value)));
    }

    [Fact]
    public void MainScreenShowsCreditsCarsAndFreeCreditsWhenAVideoIsReady()
    {
        // Set before the Menu is built so that the scene's first frames already see a ready video.
        MINEVELAdcolony.SP.videoReady = true;
        Menu menu = new Menu("credits 750");
        Assert.Matches("Label \"750\" at [^\\n]* colour E7C718FF", menu.Screen);
        Assert.Contains("\"Unlocked 1 of 4 cars\"", menu.Screen);
        foreach (string button in new[] { "Change car", "Play now", "Options", "More Games", "Quit" })
        {
            Assert.Contains("Button \"" + button + "\"", menu.Screen);
        }
        // Click throws ArgumentOutOfRangeException if no control with this text is drawn, so this
        // line also checks that the button appears.
        menu.Click("Free credits");
        // Reset before the assertion, so a failing assertion still leaves the flag false for later
        // tests.
        MINEVELAdcolony.SP.videoReady = false;
        Assert.Contains("Adcolony StartVideo", menu.output.ToString());
    }

    [Fact]
    public void PlayNowAndALevelChangeTheLevel()
    {
        Menu menu = new Menu();
        menu.Click("Play now");
        menu.Click("greenBGImage");
        Assert.Equal(3, Menu.Pref("lastLevelToLoad"));
        Assert.Contains("GUITexture \"greenBGImage\"", menu.Screen);
        Assert.Contains("Window \"Select game mode", menu.Screen);
    }

    [Fact]
    public void APlayableChallengeStoresItsValuesAndLoadsTheLevel()
    {
        Menu menu = new Menu();
        menu.Click("Play now");
        menu.Click("desertBGImage");
        // The spaces belong to the button text; Click matches the whole quoted text, so " 15 "
        // cannot hit another number.
        menu.Click(" 15 ");
        Assert.Equal(15, Menu.Pref("challengeParameter"));
        Assert.Equal(1, Menu.Pref("currentChallenge"));
        Assert.True(GameSetup.RUNEVENTS);
        Assert.Contains("Flurry logEvent StartGame_StartGame_Coins", menu.output.ToString());
        Assert.Contains("LoadLevel 2", menu.output.ToString());
    }

    [Fact]
    public void MultiplayerModesSetTheFlagsAndLoadTheLevel()
    {
        Menu menu = new Menu();
        // Opens the panel directly; one frame then runs so that Screen holds the new panel before
        // Click searches it.
        MainMenuGUI.SP.SwitchMenu("selectSPMP");
        menu.Frames(1);
        menu.Click("Multiplayer");
        menu.Click("RANDOM EVENTS");
        Assert.True(GameSetup.ISMULTIPLAYER && GameSetup.RUNEVENTS);
        Assert.Contains("LoadLevel 2", menu.output.ToString());
    }

    [Fact]
    public void OptionsSaveVolumeAndSteering()
    {
        Menu menu = new Menu();
        menu.Click("Options");
        // The option toggles are drawn with empty text, so they are picked by position among
        // empty-text controls: the second and the third.
        menu.Click("", 1);
        menu.Click("", 2);
        Assert.Equal(0, PlayerPrefs.GetFloat("volume", -1));
        Assert.Equal(0, Menu.Pref("useSlide"));
    }

    [Fact]
    public void GarageBuysALockedCarWithEnoughCredits()
    {
        Menu menu = new Menu("credits 600");
        menu.Click("Change car");
        Assert.Contains("\"Pickup\"", menu.Screen);
        // Pref returns -1 when a key is missing, so the checks below tell an unset key from a
        // stored 0. The second car is expected to cost 500, so 600 - 500 leaves 100.
        menu.Click(">");
        Assert.Contains("\"500 credits\"", menu.Screen);
        menu.Click("Buy");
        Assert.Equal(100, Menu.Pref("credits"));
        Assert.Equal(1, Menu.Pref("unlockedCar_1"));
        Assert.Equal(1, Menu.Pref("selectedCar"));
        // The car shown on leaving becomes the selection: stepping back to car 0 and pressing Back
        // stores 0, while car 1 stays unlocked.
        menu.Click("<");
        menu.Click("Back");
        Assert.Equal(0, Menu.Pref("selectedCar"));
        Assert.Contains("\"Unlocked 2 of 4 cars\"", menu.Screen);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, "CD2_ad", "OpenURL http://www.gameportal.example/")]
    [InlineData(RuntimePlatform.WindowsWebPlayer, "CD2_ad", "ExternalEval window.open('http://www.gameportal.example/")]
    [InlineData(RuntimePlatform.Android, "CD2_ad", "EtceteraAndroid showCustomWebView https://play.google.com/store/apps/details?id=")]
    [InlineData(RuntimePlatform.Android, "More Games", "EtceteraAndroid showCustomWebView https://play.google.com/store/search?q=pub:")]
    [InlineData(RuntimePlatform.WindowsPlayer, "More Games", "DaltavikAPI AdsShowMoreGames")]
    public void LinksOpenPerPlatform(RuntimePlatform platform, string button, string opened)
    {
        Menu menu = new Menu("", platform);
        menu.Click(button);
        // Contains checks only the start of the printed line, so the rest of each link is not
        // compared.
        Assert.Contains(opened, menu.output.ToString());
    }

    [Fact]
    public void ErrorBoxShowsOnlyTheErrorUntilClose()
    {
        Menu menu = new Menu();
        // The error label is expected to replace the main buttons until Close is clicked.
        MainMenuGUI.SP.SetError("Connection lost");
        menu.Frames(1);
        Assert.Contains("Label \"Connection lost\"", menu.Screen);
        Assert.DoesNotContain("Play now", menu.Screen);
        menu.Click("Close");
        Assert.Contains("Play now", menu.Screen);
    }

    [Theory]
    [InlineData("credits", "Back", "Play now")]
    [InlineData("cdcredits", "Back", "Play now")]
    [InlineData("needslogin", "Continue", "Play now")]
    [InlineData("welcomescreen", "Continue", "Play now")]
    [InlineData("welcomeback", "Unlock cars", "\"Pickup\"")]
    [InlineData("advanced", "Back", "Play now")]
    public void PanelsLeaveByTheirButtons(string panel, string button, string shown)
    {
        // Each panel is opened directly; "Pickup" is the first car's name, showing that
        // welcomeback leads to the garage.
        Menu menu = new Menu();
        MainMenuGUI.SP.SwitchMenu(panel);
        menu.Frames(1);
        menu.Click(button);
        Assert.Contains(shown, menu.Screen);
    }

    [Fact]
    public void NetworkCallbacksUnloadAssetsAndLoadTheLevel()
    {
        Menu host = new Menu();
        MainMenuGUI.SP.StartedHost();
        host.Frames(1);
        // Removing "\r" makes the check work with either line ending; the strings require the
        // unload to be printed right before the level load.
        Assert.Contains("UnloadUnusedAssets\nLoadLevel 2", host.output.ToString().Replace("\r", ""));
        // Building a second Menu redirects Console to the guest's output, so host lines cannot
        // satisfy the checks below.
        Menu guest = new Menu();
        // A copy is kept because the car list is shared and static; it is restored before the end
        // so later tests see the cars again.
        List<JsonData> cars = new List<JsonData>(AssetBundleLoader.cars);
        AssetBundleLoader.cars.Clear();
        MainMenuGUI.SP.JoinedGame();
        guest.Frames(1);
        // With no cars loaded, the guest must not load the level.
        Assert.DoesNotContain("LoadLevel", guest.output.ToString());
        AssetBundleLoader.cars.AddRange(cars);
        // Once the cars are back, a single further frame is expected to finish the join.
        guest.Frames(1);
        Assert.Contains("UnloadUnusedAssets\nLoadLevel 2", guest.output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void QuitEndsThePlayer()
    {
        Menu menu = new Menu();
        menu.Click("Quit");
        Assert.True(Player.quit);
    }

    // Rules the jobs rest on

    [Fact]
    public void ChallengesAreCompletedPlayableOrLockedAndALockedOneIgnoresClicks()
    {
        Menu menu = new Menu("challenge_2_1 1");
        menu.Click("Play now");
        menu.Click("desertBGImage");
        Assert.Contains("Button \" 15 \"", menu.Screen);
        foreach (string expected in new[] { " 15 .*\nLabel \"completedImage\"", " 25 .*\nLabel \"none\"", " 35 .*\nLabel \"lockImage\"", " 4 .*\nLabel \"none\"", " 3 .*\nLabel \"lockImage\"" })
        {
            // ".*" stops at a newline, so each status label must be on the line right after its
            // button.
            Assert.Matches("Button \"" + expected, menu.Screen);
        }
        menu.Click(" 35 ");
        // The value 0, not -1, shows the key was stored even though no challenge was picked for
        // the locked " 35 ".
        Assert.Equal(0, Menu.Pref("currentChallenge"));
        Assert.DoesNotContain("LoadLevel", menu.output.ToString());
    }

    [Fact]
    public void GreenGivesCheckpointsOneMinuteMore()
    {
        Menu menu = new Menu();
        menu.Click("Play now");
        menu.Click("desertBGImage");
        Assert.Contains("Button \" 2 \"", menu.Screen);
        menu.Click("Back");
        menu.Click("greenBGImage");
        Assert.DoesNotContain("Button \" 2 \"", menu.Screen);
        // On the green level the checkpoint buttons differ: " 2 " is gone, " 5 " is offered, and
        // it loads level 3.
        menu.Click(" 5 ");
        Assert.Equal(5, Menu.Pref("challengeParameter"));
        Assert.Contains("LoadLevel 3", menu.output.ToString());
    }

    [Fact]
    public void ALevelChangeDuringTheFadeIgnoresASecondOne()
    {
        Menu menu = new Menu();
        menu.Click("Play now");
        // Running only two frames after each click keeps the next click inside the level-change
        // fade, so the desert click must be ignored.
        menu.Click("greenBGImage", 0, 2);
        menu.Click("Back", 0, 2);
        menu.Click("desertBGImage");
        Assert.Equal(3, Menu.Pref("lastLevelToLoad"));
    }

    [Fact]
    public void OneShotFlagsOpenTheGarageOrTheChallengesOnce()
    {
        Menu fromLevel = new Menu("ChangingCarFromLevel 1");
        Assert.Contains("\"Pickup\"", fromLevel.Screen);
        // Each flag is expected to reset to 0 as soon as it has been used once.
        Assert.Equal(0, Menu.Pref("ChangingCarFromLevel"));
        fromLevel.Click("Back");
        Assert.Contains("LoadLevel 2", fromLevel.output.ToString());
        Menu afterChallenge = new Menu("justPlayedChallenge 1");
        Assert.Contains("\"Select a challenge\"", afterChallenge.Screen);
        Assert.Equal(0, Menu.Pref("justPlayedChallenge"));
    }

    [Fact]
    public void TooFewCreditsShowThePanelAndALockedChoiceFallsBackToTheFreeCar()
    {
        Menu menu = new Menu("credits 100\nselectedCar 2");
        menu.Click("Change car");
        // With 100 credits, the locked car 2 cannot be bought.
        menu.Click("Buy");
        Assert.Contains("Window \"Not enough credits\"", menu.Screen);
        menu.Click("Back");
        Assert.Contains("\"Van\"", menu.Screen);
        menu.Click("Back");
        menu.Click("Play now");
        menu.Click("desertBGImage");
        menu.Click(" Free roam");
        Assert.Equal(100, Menu.Pref("credits"));
        // Credits stay 100 and the locked selection falls back to car 0 when play starts.
        Assert.Equal(0, Menu.Pref("selectedCar"));
    }

    [Fact]
    public void EveryTextTheMenuAsksForIsInTheEnglishFile()
    {
        // Built only so that the scene start runs before Language.Get is used.
        new Menu();
        string source = File.ReadAllText(Path.Combine(TopFolder(), "src", "MainMenuGUI.cs"));
        // Finds only calls with a literal word key; keys built at run time are not checked.
        foreach (Match key in Regex.Matches(source, "Language.Get\\(\"(\\w+)\"\\)"))
        {
            // The assertion expects a missing key to come back unchanged, so text that differs
            // from the key counts as found.
            Assert.NotEqual(key.Groups[1].Value, Language.Get(key.Groups[1].Value));
        }
    }

    /// <summary>
    /// Walks up from the build folder to the first folder holding src/MainMenuGUI.cs; at the root
    /// Parent is null and the loop throws.
    /// </summary>
    static string TopFolder()
    {
        DirectoryInfo folder = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(folder.FullName, "src", "MainMenuGUI.cs")))
        {
            folder = folder.Parent;
        }
        return folder.FullName;
    }
}
