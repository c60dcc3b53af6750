// The start: does the engine host's part. It builds the six scenes as the game's scenes hold them,
// loads Splash and plays it from typed commands.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, with the names, parents and links the game scripts expect,
/// and drives the run from console commands. The builders only run inside Engine.LoadScene, where
/// printed lines are held back.
/// </summary>
public static class Program
{
    /// <summary>
    /// Store page that the Rate button opens; the tests also look for it inside the text of the
    /// Share intent.
    /// </summary>
    public const string storeAddress = "market://details?id=com.example.dancetomdancingtom";

    /// <summary>
    /// Reading stops at end of input, at a line that is just "quit", or once Application.Quit has
    /// set Engine.quit, as the Quit and Yes buttons do.
    /// </summary>
    public static void Main()
    {
        Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") Command(line);
    }

    /// <summary>Starts the game as a new run: registers the scenes and loads Splash.</summary>
    public static void Boot()
    {
        // Reset comes first so a second Boot drops the last run's objects, scenes and cached
        // PlayerPrefs; the ad components' Awake then sees the old instance as null and takes its
        // place.
        Engine.Reset();
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Main", MainMenu);
        Engine.AddScene("Dance", Dance);
        Engine.AddScene("Setting", Setting);
        // Links runs first, so the buttons are made, and listed, as Back, More, then Quit, which
        // calls the same ExitScript.
        Engine.AddScene("ExitScene", () => Button("Quit", Links("More", "https://example.com/more-games").QuitGame));
        Engine.AddScene("MoreGame", () => Links("Game1", "https://example.com/game-1", "Game2", "https://example.com/game-2"));
        // Splash has no buttons; its scripts get Awake and Start here, and later frames come only
        // from commands.
        Engine.LoadScene("Splash");
    }

    /// <summary>click NAME, back or wait SECONDS; anything else prints the usage.</summary>
    public static void Command(string line)
    {
        // With a count of 2, everything after the first word stays one trimmed argument, so "click
        // A B" looks for a button named "A B". "back now" and an empty line both print the usage.
        var words = line.Split(' ', 2, StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        if (words is ["back"]) Engine.PressBack();
        else if (words is ["wait", var s] && double.TryParse(s, CultureInfo.InvariantCulture, out var seconds)) Engine.Wait(seconds);
        else if (words is ["click", var name])
        {
            // Find only sees objects shown in the hierarchy, so a button under a hidden parent
            // can't be clicked; Object's == also makes a destroyed button count as null.
            var button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null || !button.interactable) Console.WriteLine($"can't press {name}: no shown, enabled button of that name");
            else
            {
                // The listeners run before the frame, so a scene load they ask for happens at that
                // frame's end; each click advances the clock by one 0.02 s frame.
                button.onClick.Invoke();
                Engine.Frame();
            }
        }
        else Console.WriteLine("usage: click NAME | back | wait SECONDS | quit");
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => new GameObject(name, parent).AddComponent<T>();

    static Button Button(string name, Action press, GameObject parent = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(press);
        return button;
    }

    static void Splash()
    {
        Add<GamePreference>("GamePreference");
        var sound = Add<SoundController>("SoundController");
        // The sources are children of the SoundController's object, so keeping or destroying that
        // object does the same to them.
        AudioSource Source(string name) => Add<AudioSource>(name, sound.gameObject);
        sound.mainBG = Source("mainBG");
        sound.bgMusics = Source("bgMusics");
        // Ten sources each, one for each button of a dance group; the tests expect the button at
        // position i to play source i, so Belly_Dance plays rightDance[0].
        sound.rightDance = Enumerable.Range(0, 10).Select(i => Source("rightDance" + i)).ToArray();
        sound.leftDance = Enumerable.Range(0, 10).Select(i => Source("leftDance" + i)).ToArray();
        Add<InterstitialAdForPlay>("InterstitialAdForPlay");
        Add<InterstitialAdGeneral>("InterstitialAdGeneral");
        Add<InterstitialAdForNextLevel>("InterstitialAdForNextLevel");
        // The tests expect the bar's fillAmount to reach 0.5 after 2 s and Main to open between 4
        // and 4.2 s.
        Add<SplashScript>("SplashScript").SplashScrollbar = Add<Image>("SplashScrollbar");
    }

    static void MainMenu()
    {
        var menu = Add<MainButton>("MainButton");
        // The panel is the Animator's own object, so its state is read under the name ExitPanel.
        menu.exitAnim = Add<Animator>("ExitPanel");
        menu.ExitPanel = menu.exitAnim.gameObject;
        Button("Yes", menu.ExitPanelYesBtn, menu.ExitPanel);
        Button("No", menu.ExitPanelNoBtn, menu.ExitPanel);
        // Hidden after Yes and No are made as its children, so they are neither listed nor
        // clickable until Exit shows the panel. Because this runs while the scene is built, no
        // "hidden" line is printed.
        menu.ExitPanel.SetActive(false);
        Button("Play", menu.PlayDance);
        Button("Settings", menu.SetingOnOff);
        Button("MoreGames", menu.OpenMoreGame);
        Button("Rate", () => menu.OpenGameLink(storeAddress));
        Button("Exit", () => menu.ExitPanel.SetActive(true));
    }

    static void Dance()
    {
        var dance = Add<ButtonController>("ButtonController");
        dance.TomAnim = Add<Animator>("Tom");
        dance.lftBtnGrp = Add<Animator>("lftBtnGrp");
        dance.rtBtnGrp = Add<Animator>("rtBtnGrp");
        // This button also carries an Animator, whose states the tests read under the name
        // Settings.
        dance.setting = Button("Settings", dance.SetingOnOff);
        dance.btnSetting = dance.setting.gameObject.AddComponent<Animator>();
        dance.birthHat = new GameObject("birthHat");
        dance.birthBallon = new GameObject("birthBallon");
        dance.birthHat.SetActive(false);
        dance.birthBallon.SetActive(false);
        (GameObject, GameObject) Gift(string name, float x)
        {
            var gift = new GameObject(name);
            var idle = new GameObject(name + "Idle");
            // Both objects of a pair start at (x, 3, 0): blue at (-1, 3, 0) and green at (1, 3,
            // 0). The kinematic body marks the gift as held.
            idle.transform.position = gift.transform.position = new Vector3(x, 3, 0);
            gift.AddComponent<Rigidbody>().isKinematic = true;
            return (gift, idle);
        }
        (dance.blueGift, dance.blueGiftIdle) = Gift("blueGift", -1);
        (dance.greenGift, dance.greenGiftIdle) = Gift("greenGift", 1);
        dance.objLight = new GameObject("objLight");
        // Buttons are children of the group's Animator object, so hiding that object hides them
        // all. Each lambda captures its own name and passes it to OnButtonClicks.
        Button[] Group(Animator group, string names) =>
            names.Split(' ').Select(n => Button(n, () => dance.OnButtonClicks(n), group.gameObject)).ToArray();
        // Names are split on single spaces, so the pieces must join with exactly one space; a
        // doubled space would make a button with an empty name.
        dance.rightButton = Group(dance.rtBtnGrp, "Belly_Dance dancing_1 swing_dancing hip_hop_dancing salsa_dancing_1 " +
            "hip_hop_dancing_4 hip_hop_dancing_5 samba_dancing_3 salsa_dancing_3 wave_hip_hop_dance_Mirrored");
        dance.leftButton = Group(dance.lftBtnGrp, "hip_hop_dancing_7 samba_dancing_1 salsa_dancing house_dancing_1 " +
            "samba_dancing_2 house_dancing hip_hop_dancing_3 hip_hop_dancing_2 macarena_dance salsa_dancing_2");
    }

    static void Setting()
    {
        var setting = Add<SettingButton>("SettingButton");
        (Button, Animator) Toggle(string name, Action press)
        {
            var button = Button(name, press);
            return (button, button.gameObject.AddComponent<Animator>());
        }
        (setting.btnSound, setting.soundAnim) = Toggle("Sound", setting.SoundOnOff);
        (setting.btnMusic, setting.musicAnim) = Toggle("Music", setting.MusicOnOff);
        (setting.btnLight, setting.lightAnim) = Toggle("Light", setting.LightOnOff);
        (setting.btnLoop, setting.loopAnim) = Toggle("Loop", setting.LoopOnOff);
        setting.lightObj = new GameObject("lightObj");
        Button("Back", setting.BackfromSetting);
        Button("Share", setting.ShareGame);
    }

    /// <summary>ExitScene and MoreGame: Back, and buttons that open addresses.</summary>
    static ExitScript Links(params string[] links)
    {
        // Arguments come as label and address pairs; with an odd count, links[i + 1] throws
        // IndexOutOfRangeException at the last label.
        var exit = Add<ExitScript>("ExitScript");
        Button("Back", exit.BackToMenu);
        for (int i = 0; i < links.Length; i += 2)
        {
            // Copied to a local because a lambda reading links[i + 1] would share i and look past
            // the array once the loop has ended.
            var address = links[i + 1];
            Button(links[i], () => exit.OpenGameLink(address));
        }
        // Returned so ExitScene can connect its Quit button to this same script.
        return exit;
    }
}
