/*
 * Drives the example's scenes through Program.Run as typed commands would, then checks scene
 * objects, PlayerPrefs and engine statics against the game scripts' rules. Each test begins from
 * the constructor's state: script statics reset, console output captured in a StringWriter, and a
 * fresh launch at the menu. Helpers read that state: Find looks up an object of the loaded scene
 * by name, Pref reads a stored int, and Count tallies printed lines, which is how ads, links and
 * quits are checked. Tests run one at a time because all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, each typing commands into the example's scenes; then the rules they rest on.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every test: it resets the
    /// scripts' statics, which Launch leaves alone, captures console output for Count, and launches
    /// fresh at the menu with no stored values.
    /// </summary>
    public GameTests()
    {
        MissionSelection.FirstTime = true;
        MissionSelection.missionNo = 0;
        GameManager.GameOver = false;
        MissionCompletion.MissionDoneCheck = false;
        Console.SetOut(output);
        Program.Launch();
    }

    static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }
    static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name);
    static bool Active(string name) => Find(name).activeSelf;
    /// <summary>
    /// -1 marks a key that was never set, as in the failed-mission test where no coins were ever
    /// paid.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key, -1);
    /// <summary>
    /// Counts printed lines that contain the text.
    /// </summary>
    int Count(string text) => output.ToString().Split('\n').Count(l => l.Contains(text));

    [Fact]
    public void MenuStart_UnlocksReachedMissions_AndShowsOpeningAdOncePerRun()
    {
        // Set before the first frame so the menu's start-up reads it: with a count of 2, Mission0
        // to Mission2 unlock and Mission3 stays locked.
        PlayerPrefs.SetInt("missionCompletedCount", 2);
        Run("wait");
        Assert.Equal(new[] { true, true, true, false }, Enumerable.Range(0, 4).Select(i => Find("Mission" + i).GetComponent<Button>().interactable));
        // Going to the shop and back to the menu must not show the opening ad a second time.
        Run("SelectMission 0", "MainMenu", "wait");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Count("Unity Ads: shows an ad"));
        // With all ten missions reached, the menu must still start without an exception.
        PlayerPrefs.SetInt("missionCompletedCount", 10);
        Run("SelectMission 0", "MainMenu", "wait");
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void SelectMission_StoresIt_AndLoadsTheShop()
    {
        // Taken before the click, because the level load at the end of that frame clears the scene
        // and Find would then return the shop's LoadImage.
        GameObject loadImage = Find("LoadImage");
        Run("SelectMission 2");
        Assert.Equal(2, MissionSelection.missionNo);
        Assert.True(loadImage.activeSelf);
        Assert.Equal(1, Count("AdmobAd: shows an interstitial"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void AudioToggle_MutesThenUnmutes()
    {
        // Music stored as 1 means muted: volume 0 and the sound-off icon shown.
        Run("wait", "AudioToggle");
        Assert.Equal((1, 0f, true, false), (Pref("music"), AudioListener.volume, Active("soundOffImage"), Active("soundOnImage")));
        Run("AudioToggle");
        Assert.Equal((0, 1f, false, true), (Pref("music"), AudioListener.volume, Active("soundOffImage"), Active("soundOnImage")));
    }

    [Fact]
    public void Steering_CyclesModes_ShowingTheStoredModesIcon()
    {
        Run("wait");
        // Each click moves steering from 0 to 1 to 2 and back to 0, and exactly one of the three
        // icons is shown for the stored mode.
        foreach ((int mode, string icon) in new[] { (1, "Steering"), (2, "Touch"), (0, "Buttons") })
        {
            Run("steering");
            Assert.Equal(mode, Pref("steering"));
            Assert.Equal(new[] { icon }, new[] { "Buttons", "Steering", "Touch" }.Where(Active));
        }
    }

    [Theory]
    [InlineData(1, 1, "Steering")]
    [InlineData(0, 2, "Touch")]
    [InlineData(0, 0, "Buttons")]
    public void MenuStart_AppliesStoredSoundAndSteering(int music, int steering, string icon)
    {
        PlayerPrefs.SetInt("music", music);
        PlayerPrefs.SetInt("steering", steering);
        // The stored values are set before the first frame, so the menu's start-up applies them.
        Run("wait");
        Assert.Equal(music == 1, Active("soundOffImage"));
        Assert.Equal(1 - music, AudioListener.volume);
        Assert.Equal(new[] { icon }, new[] { "Buttons", "Steering", "Touch" }.Where(Active));
    }

    [Fact]
    public void Escape_OpensQuitPanelInMenu_ElseGoesToMenu_AndQuitQuits()
    {
        // Escape opens the quit panel in the menu; in the shop or a mission it loads the menu
        // instead.
        Run("Escape");
        Assert.True(Active("QuitPanel"));
        Run("SelectMission 0", "Escape");
        Assert.Equal(0, Application.loadedLevel);
        Run("SelectMission 0", "SelectVehicle", "Escape");
        Assert.Equal(0, Application.loadedLevel);
        // A failed mission, paused and left with Escape, must not carry a time scale of 0 or the
        // failure panel into the next mission.
        Run("SelectMission 0", "SelectVehicle", "wait", "drop", "Pause", "Escape", "SelectMission 1", "SelectVehicle", "wait");
        Assert.Equal((1f, false), (Time.timeScale, Active("MissionFailed")));
        Run("Quit");
        Assert.Equal(1, Count("Application: quits"));
    }

    [Fact]
    public void Escape_HeldOverTwoFramesInAMission_LeavesQuitPanelClosed()
    {
        Run("SelectMission 0", "SelectVehicle", "wait");
        // The key is added outside Run; the first frame sees it and loads the menu at its end, and
        // Frame clears Input.down after Update, so the menu's first frame sees no key and keeps
        // the panel closed.
        Input.down.Add(KeyCode.Escape);
        PlayerLoop.Frame();
        PlayerLoop.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Active("QuitPanel"));
    }

    [Fact]
    public void RateUsAndMoreGames_OpenTheLink()
    {
        Run("RateUs https://example.org/rate", "MoreGames https://example.org/more");
        Assert.Equal(1, Count("Application: opens https://example.org/rate"));
        Assert.Equal(1, Count("Application: opens https://example.org/more"));
    }

    [Fact]
    public void Browse_WrapsAndShowsPriceCoinsAndButtons()
    {
        PlayerPrefs.SetInt("CoinsCount", 700);
        // Going back from Vehicle0 wraps to Vehicle4, and forward again to Vehicle0.
        Run("SelectMission 0", "PreviousVehicle");
        Assert.Equal(new[] { "Vehicle4" }, Enumerable.Range(0, 5).Select(i => "Vehicle" + i).Where(Active));
        Run("NextVehicle");
        Assert.Equal(new[] { "Vehicle0" }, Enumerable.Range(0, 5).Select(i => "Vehicle" + i).Where(Active));
        // A positive y angle shows the vehicle on display has been turned during the frame.
        Assert.True(Find("Vehicle0").transform.eulerAngles.y > 0);
        Assert.Equal((true, false), (Active("PlayButton"), Active("BuyButton")));
        Run("NextVehicle");
        // Vehicle1 is not owned: its price and the 700 coins are shown, and Buy replaces Play.
        Assert.Equal(("$ 500", "$ 700"), (Find("PriceVeh").GetComponent<Text>().text, Find("TotalCoinsText").GetComponent<Text>().text));
        Assert.Equal((false, true, true), (Active("PlayButton"), Active("BuyButton"), Active("pricePanel")));
    }

    [Fact]
    public void BuyVehicle_PaysAndOwns_OrOpensNotEnoughCoins()
    {
        PlayerPrefs.SetInt("CoinsCount", 1200);
        // Two steps forward reach Vehicle2, whose ownership is stored under the key "3"; buying it
        // takes 1000 of the 1200 coins.
        Run("SelectMission 0", "NextVehicle", "NextVehicle", "BuyVehicle");
        Assert.Equal((200, 1), (Pref("CoinsCount"), Pref("3")));
        Assert.True(Active("PlayButton"));
        // Vehicle3, under the key "4", cannot be bought with 200 coins, so nothing is paid or
        // owned.
        Run("NextVehicle", "BuyVehicle");
        Assert.Equal((200, -1), (Pref("CoinsCount"), Pref("4")));
        Assert.True(Active("NotEnoughCoins"));
    }

    [Fact]
    public void FreeCoins_PaysForAFinishedAdOnly_ButtonShowsWhileAdReady()
    {
        PlayerPrefs.SetInt("CoinsCount", 350);
        // A finished ad pays 150: 350 becomes 500.
        Run("SelectMission 0", "ShowUnityAd");
        Assert.Equal(500, Pref("CoinsCount"));
        Assert.True(Active("FreeCoinsBtn"));
        // The stub's result is changed so the next ad counts as skipped and pays nothing.
        Advertisement.result = ShowResult.Skipped;
        Run("ShowUnityAd");
        Assert.Equal(500, Pref("CoinsCount"));
        // Uninitialized, IsReady is false, so the next frame hides the free-coins button.
        Advertisement.isInitialized = false;
        Run("wait");
        Assert.False(Active("FreeCoinsBtn"));
    }

    [Fact]
    public void SelectVehicle_LoadsTheMission_MainMenuLoadsTheMenu()
    {
        Run("SelectMission 0", "NextVehicle", "SelectVehicle");
        // After one step forward the selected vehicle is 1, and level 2 is the mission.
        Assert.Equal((1, 2), (Pref("SelectedVehicle"), Application.loadedLevel));
        Run("Home", "SelectMission 0", "MainMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void MissionStart_ActivatesTheChosenMissionOnly()
    {
        // With mission 3 chosen, only Mission3 is active after start-up.
        Run("SelectMission 3", "SelectVehicle", "wait");
        Assert.Equal(new[] { "Mission3" }, Enumerable.Range(0, 10).Select(i => "Mission" + i).Where(Active));
    }

    [Fact]
    public void BoxLost_FailsTheMissionOnce_AndAGoalAfterPaysNothing()
    {
        Run("SelectMission 0", "SelectVehicle", "wait");
        int before = Count("AdmobAd: shows an interstitial");
        // Twenty frames advance the game clock by two seconds at 0.1 a frame, so Invokes due
        // within that time run; failing shows one more interstitial.
        Run("drop", "wait 20");
        Assert.True(Active("MissionFailed"));
        Assert.Equal(before + 1, Count("AdmobAd: shows an interstitial"));
        // A goal reached after failing pays nothing: CoinsCount is still unset and Mission0Done
        // stays hidden.
        Run("drive");
        Assert.Equal((-1, false), (Pref("CoinsCount"), Active("Mission0Done")));
    }

    [Fact]
    public void Goal_PaysFreezesAndUnlocks_OncePerMission_ReplayKeepsCount()
    {
        // Mission 3 is the highest reached, so finishing it raises the count to 4.
        PlayerPrefs.SetInt("missionCompletedCount", 3);
        Run("SelectMission 3", "SelectVehicle", "wait");
        // "shows an" matches the lines of both ad services.
        int ads = Count("shows an");
        Run("drive", "wait 20");
        Assert.Equal(ads + 1, Count("shows an"));
        Assert.Equal((250, 4), (Pref("CoinsCount"), Pref("missionCompletedCount")));
        Assert.True(Active("Mission3Done"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Find("Car").GetComponent<Rigidbody>().constraints);
        // A second trigger on the same mission pays nothing more.
        Run("drive");
        Assert.Equal(250, Pref("CoinsCount"));
        // Replaying mission 1 pays another 250 but leaves the count at 4.
        Run("Home", "SelectMission 1", "SelectVehicle", "wait", "drive");
        Assert.Equal((500, 4), (Pref("CoinsCount"), Pref("missionCompletedCount")));
    }

    [Fact]
    public void NextMission_ReloadsWithTheNextMission_WhichCanFailAgain()
    {
        // After a win, NextMission reloads level 2 with missionNo advanced to 1.
        Run("SelectMission 0", "SelectVehicle", "wait", "drive", "NextMission", "wait");
        Assert.Equal((1, 2), (MissionSelection.missionNo, Application.loadedLevel));
        Assert.True(Active("Mission1"));
        // One frame after the drop is enough to fail the new mission.
        Run("drop", "wait");
        Assert.True(Active("MissionFailed"));
        // Mission 9 is the last of ten, so NextMission keeps missionNo at 9.
        Run("Home", "SelectMission 9", "SelectVehicle", "wait", "drive", "NextMission", "wait");
        Assert.Equal((9, true), (MissionSelection.missionNo, Active("Mission9")));
    }

    [Fact]
    public void PauseResumeRestartHome()
    {
        Run("SelectMission 0", "SelectVehicle", "wait", "Pause");
        // At time scale 0 deltaTime is 0, so the game clock stops and no Invoke comes due.
        Assert.Equal(0, Time.timeScale);
        Run("Resume");
        Assert.Equal(1, Time.timeScale);
        // Restart reloads the mission with time running and no failure shown; Home then returns to
        // the menu and clears GameOver.
        Run("drop", "Pause", "Restart", "wait");
        Assert.Equal((2, 1f, false), (Application.loadedLevel, Time.timeScale, Active("MissionFailed")));
        Run("drop", "Pause", "Home");
        Assert.Equal((0, 1f, false), (Application.loadedLevel, Time.timeScale, GameManager.GameOver));
    }
}
