/*
 * Plays the game from a fresh start through Program's commands, then checks what it prints and
 * what its scripts hold. The constructor sends console output into a buffer, deletes stored
 * settings and boots, so every test starts on Splash with first-launch values. Helpers read state
 * through shown objects found by name, through the sound and preference instances, and through
 * printed lines, as in counting ads. Most tests first wait 4.2 s for Splash to hand over to Main,
 * then click through the scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing a player does, played from a fresh start through the start's scenes and
/// its console commands, reading what a player would see and hear.
/// </summary>
public class Jobs
{
    /// <summary>
    /// Keeps everything printed since the test began; ads counts over all of it, so the count only
    /// grows within a test.
    /// </summary>
    readonly StringWriter seen = new();

    public Jobs()
    {
        Console.SetOut(seen);
        // Deleted before Boot because Boot makes settings load again from the file, and a file
        // left by an earlier test would change the starting values.
        PlayerPrefs.DeleteAll();
        Program.Boot();
    }

    /// <summary>
    /// Read on each use, so after a restart they return the new run's instances.
    /// </summary>
    static SoundController sounds => SoundController.instance;
    static GamePreference prefs => GamePreference.instance;
    /// <summary>
    /// Counts lines that are exactly the ad line, so Play and then one dance press give 2.
    /// </summary>
    int ads => seen.ToString().Split('\n').Count(l => l.Trim() == "interstitial ad shown");

    static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Command(command);
    }

    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws if no shown object has that name, so it is only called on shown objects.
    /// </summary>
    static string State(string name) => GameObject.Find(name).GetComponent<Animator>().state;
    /// <summary>
    /// Order is sound, music, light, loop; a fresh start gives (1, 1, 1, 0).
    /// </summary>
    static (int, int, int, int) Stored() => (prefs.getSound(), prefs.getMusic(), prefs.getLight(), prefs.getLoopDance());
    static (string, string, string, string) Menus() => (State("lftBtnGrp"), State("rtBtnGrp"), State("Settings"), State("Tom"));

    /// <summary>
    /// All twenty dance buttons and Settings are expected to share one interactable value.
    /// </summary>
    static void DanceButtonsEnabled(bool enabled)
    {
        var dance = ButtonController.instance;
        Assert.All(dance.rightButton.Concat(dance.leftButton).Append(dance.setting), b => Assert.Equal(enabled, b.interactable));
    }

    [Fact]
    public void Splash_FillsTheBarThenOpensMain()
    {
        // 2 s is 100 frames, half of the 4 s splash; the bar is compared to two decimal places.
        Do("wait 2");
        Assert.Equal(0.5, GameObject.Find("SplashScrollbar").GetComponent<Image>().fillAmount, 2);
        Do("wait 2");
        Assert.Equal("Splash", Engine.scene);
        Do("wait 0.2");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void StoredSettings_DefaultOnFirstLaunchAndSurviveARestart()
    {
        Assert.Equal((1, 1, 1, 0), Stored());
        Do("wait 4.2", "click Settings", "click Sound", "click Loop");
        // A second Boot acts as a restart: the cache is dropped, so the values come from the file
        // that the clicks wrote.
        Program.Boot();
        Assert.Equal((0, 1, 1, 1), Stored());
    }

    [Fact]
    public void MenuMusic_PlaysAtLaunchOnlyWithMusicOn()
    {
        Assert.True(sounds.mainBG.isPlaying);
        // Stored and then restarted, since menu music is decided at launch.
        prefs.setMusic(0);
        Program.Boot();
        Assert.False(sounds.mainBG.isPlaying);
    }

    [Fact]
    public void Play_ShowsAnAdThenOpensDanceAsStored()
    {
        Do("wait 4.2", "click Play");
        Assert.False(sounds.mainBG.isPlaying);
        Assert.Equal(1, ads);
        Assert.Equal("Dance", Engine.scene);
        Assert.Equal("breakdance_ready", State("Tom"));
        Assert.True(sounds.bgMusics.isPlaying);
        Assert.True(Shown("objLight"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);

        // Changed in Dance, then read again by going back to Main and reopening Dance.
        prefs.setMusic(0);
        prefs.setLight(0);
        Do("back", "click Play");
        Assert.False(sounds.bgMusics.isPlaying);
        Assert.False(Shown("objLight"));
    }

    [Fact]
    public void Dance_AdOnEveryOtherPressThenItsTrackWithMenusAndButtonsOff()
    {
        // The Play ad and the first dance press's ad make 2; the dance itself starts on a later
        // frame, so Tom is still ready right after the click.
        Do("wait 4.2", "click Play", "click Belly_Dance");
        Assert.Equal(2, ads);
        Assert.Equal("breakdance_ready", State("Tom"));
        Do("wait 0.1");
        Assert.Equal(("lftBtnGroupOff", "rtBtnGroupOff", "settingBtnOff", "belly_dance"), Menus());
        Assert.True(sounds.rightDance[0].isPlaying);
        Assert.False(sounds.bgMusics.isPlaying);
        DanceButtonsEnabled(false);

        // Back cancels the dance. The second press shows no ad and the third does, so ads come on
        // every other press.
        Do("back", "click hip_hop_dancing_7");
        Assert.Equal(2, ads);
        Assert.Equal("hip_hop_dancing_7", State("Tom"));
        Assert.True(sounds.leftDance[0].isPlaying);

        prefs.setSound(0);
        Do("back", "click dancing_1", "wait 0.1");
        Assert.Equal(3, ads);
        Assert.Equal("dancing_1", State("Tom"));
        Assert.DoesNotContain(sounds.rightDance.Concat(sounds.leftDance), s => s.isPlaying);
    }

    [Fact]
    public void DanceEnd_TheTimerRestoresTheSceneUnlessLooping()
    {
        // A dance lasts about 30 s: its track still plays at 29.9 s, and by 30.1 s it has stopped
        // with menus and buttons restored.
        Do("wait 4.2", "click Play", "click Belly_Dance", "wait 29.9");
        Assert.True(sounds.rightDance[0].isPlaying);
        Do("wait 0.2");
        Assert.False(sounds.rightDance[0].isPlaying);
        Assert.True(sounds.bgMusics.isPlaying);
        Assert.Equal(("lftBtnGroupOn", "rtBtnGroupOn", "settingBtnOn", "breakdance_ready"), Menus());
        DanceButtonsEnabled(true);

        // With loop on, the dance and its track are still running 40 s later.
        prefs.setLoopDance(1);
        Do("click samba_dancing_1", "wait 40");
        Assert.Equal("samba_dancing_1", State("Tom"));
        Assert.True(sounds.leftDance[1].isPlaying);
    }

    [Fact]
    public void PropDances_ShowPropsDropTheGiftsAndClearThemAtTheEnd()
    {
        static bool Held(string gift) => GameObject.Find(gift).GetComponent<Rigidbody>().isKinematic;
        // The last right button is a prop dance. Hat and balloon show at once, the blue gift drops
        // near 8 s and the green one near 16 s, and by 30 s the props are hidden and both gifts
        // held again.
        Do("wait 4.2", "click Play", "click wave_hip_hop_dance_Mirrored", "wait 0.1");
        Assert.True(Shown("birthHat") && Shown("birthBallon"));
        Do("wait 7.9");
        Assert.True(Held("blueGift"));
        Do("wait 0.1");
        Assert.False(Held("blueGift"));
        Assert.True(Held("greenGift"));
        Do("wait 8");
        Assert.False(Held("greenGift"));
        Do("wait 14");
        Assert.False(Shown("birthHat") || Shown("birthBallon"));
        Assert.True(Held("blueGift") && Held("greenGift"));

        // The last left button is also a prop dance; back cancels it and restores props and gifts
        // at once.
        Do("click salsa_dancing_2", "wait 8");
        Assert.True(Shown("birthHat") && Shown("birthBallon"));
        Assert.False(Held("blueGift"));
        Do("back");
        Assert.False(Shown("birthHat") || Shown("birthBallon"));
        Assert.True(Held("blueGift"));
    }

    [Fact]
    public void BackInDance_CancelsADanceAndLeavesForMainWhenIdle()
    {
        Do("wait 4.2", "click Play", "click swing_dancing", "wait 0.1", "back");
        Assert.Equal("Dance", Engine.scene);
        Assert.False(sounds.rightDance[2].isPlaying);
        Assert.True(sounds.bgMusics.isPlaying);
        Assert.Equal(("lftBtnGroupOn", "rtBtnGroupOn", "settingBtnOn", "breakdance_ready"), Menus());
        DanceButtonsEnabled(true);

        // After 20 s the dance still runs, so the first back cancels it and only the second leaves
        // for Main, where the dance music stops.
        Do("wait 15", "click dancing_1", "wait 20");
        Assert.Equal("dancing_1", State("Tom"));
        Do("back", "back");
        Assert.False(sounds.bgMusics.isPlaying);
        Assert.Equal("Main", Engine.scene);

        // A dance that ended on its own leaves Dance idle, so one back is enough.
        Do("click Play", "click Belly_Dance", "wait 30.2", "back");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void SettingsFromMain_AdThenSettingAndBackToMain()
    {
        Do("wait 4.2", "click Settings");
        Assert.False(sounds.mainBG.isPlaying);
        Assert.Equal(1, ads);
        Assert.Equal("Setting", Engine.scene);
        Do("click Back");
        Assert.Equal("Main", Engine.scene);
        // The back key in Setting also returns to Main.
        Do("click Settings", "back");
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void SettingsFromDance_AdThenSettingAndBackToDance()
    {
        // Setting returns to the scene it was opened from, here Dance.
        Do("wait 4.2", "click Play", "click Settings");
        Assert.False(sounds.bgMusics.isPlaying);
        Assert.Equal(2, ads);
        Assert.Equal("Setting", Engine.scene);
        Do("click Back");
        Assert.Equal("Dance", Engine.scene);
    }

    [Fact]
    public void SettingsToggles_ShowStoredValuesAndFlipThem()
    {
        (string, string, string, string) Toggles() => (State("Sound"), State("Music"), State("Light"), State("Loop"));
        Do("wait 4.2", "click Settings");
        Assert.Equal(("tglsoundIdleOn", "tglMusicIdleOn", "tglLightIdleOn", "tglLoopIdleOff"), Toggles());
        Assert.True(Shown("lightObj"));

        // Each press flips its value, moves the toggle's Animator to its on or off state and
        // stores the new value; light off hides lightObj.
        Do("click Sound", "click Music", "click Light", "click Loop");
        Assert.Equal(("tglsoundOn", "tglMusicOn", "tglLightOn", "tglLoopOff"), Toggles());
        Assert.Equal((0, 0, 0, 1), Stored());
        Assert.False(Shown("lightObj"));
        Do("click Light");
        Assert.Equal("tglLightOff", State("Light"));
        Assert.True(Shown("lightObj"));

        Do("click Light", "click Back", "click Settings");
        // Reopening shows the flipped values as idle states.
        Assert.Equal(("tglsoundIdleOff", "tglMusicIdleOff", "tglLightIdleOff", "tglLoopIdleOn"), Toggles());
        Assert.False(Shown("lightObj"));
    }

    [Fact]
    public void Share_StartsAPlainTextSendIntent()
    {
        Do("wait 4.2", "click Settings", "click Share");
        // Exactly one activity is started; its line lists the intent's calls in order, with
        // constants printed as class and field.
        var started = seen.ToString().Split('\n').Single(l => l.StartsWith("started activity: "));
        Assert.StartsWith("started activity: android.content.Intent setAction(android.content.Intent.ACTION_SEND) " +
            "setType(text/plain) putExtra(android.content.Intent.EXTRA_TEXT, ", started);
        Assert.Contains(Program.storeAddress, started);
    }

    [Fact]
    public void ExitScreen_BackKeyOnMainThenBackMoreAndQuit()
    {
        Do("wait 4.2", "back");
        Assert.False(sounds.mainBG.isPlaying);
        Assert.Equal("ExitScene", Engine.scene);
        Do("click Back");
        Assert.Equal("Main", Engine.scene);
        Do("back", "click More");
        Assert.Contains("opened https://example.com/more-games", seen.ToString());
        Do("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ExitPanel_NoClosesItAfterItsAnimationAndYesQuits()
    {
        Do("wait 4.2");
        Assert.False(Shown("ExitPanel"));
        Do("click Exit");
        Assert.True(Shown("Yes") && Shown("No"));
        // No starts the closing animation and leaves the panel shown until about 0.3 s later.
        Do("click No");
        Assert.Equal("ExitPanelOff", State("ExitPanel"));
        Assert.True(Shown("ExitPanel"));
        Do("wait 0.3");
        Assert.False(Shown("ExitPanel"));
        Do("click Exit", "click Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MoreGamesAndRate_OpenTheirAddresses()
    {
        Do("wait 4.2", "click Rate");
        Assert.Contains("opened " + Program.storeAddress, seen.ToString());
        Do("click MoreGames");
        // MoreGames leaves Main and stops the menu music.
        Assert.False(sounds.mainBG.isPlaying);
        Assert.Equal("MoreGame", Engine.scene);
        Do("click Game1", "click Game2");
        Assert.Contains("opened https://example.com/game-1", seen.ToString());
        Assert.Contains("opened https://example.com/game-2", seen.ToString());
        Do("click Back");
        Assert.Equal("Main", Engine.scene);
    }
}
