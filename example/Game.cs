// The example does Unity's part: it builds the three scenes as their scene files would (objects,
// components, Inspector values, button listeners), runs the frames and takes typed commands. Art is blank.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Sets both the number of level buttons built in the menu and IAPManager.levelsCount, so the
    /// unlock purchase covers exactly the buttons that exist.
    /// </summary>
    public const int LevelsCount = 4;

    /// <summary>A new run of the program: no objects, and the splash scene.</summary>
    public static void Start()
    {
        // Kills every object, kept singletons too, and clears pending invokes and the frame count,
        // so a second Start begins as a fresh run; PlayerPrefs stay as they are.
        Engine.Reset();
        Engine.scenes["splash"] = SplashScene;
        Engine.scenes["mainmenu"] = MainMenuScene;
        Engine.scenes["gameplay"] = GameplayScene;
        // LoadScene only records the name; the Frame below builds the splash scene and runs Awake
        // and Start, so the first Screen already shows it.
        SceneManager.LoadScene("splash");
        Engine.Frame();
    }

    /// <summary>
    /// "wait SECONDS" runs frames; an object's name or path clicks its Button; "OBJECT METHOD [NUMBER]"
    /// sends that message. A click or a message is followed by one frame. Returns the screen.
    /// </summary>
    public static string Command(string line)
    {
        // Runs of spaces are dropped, so a blank line returns the screen without running a frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Screen();
        if (words[0] == "wait")
        {
            // Seconds become whole frames of Engine.Step: "wait 1.5" gives 75 frames, a negative
            // time none, and "wait" alone throws; the loop stops early once a script quits.
            for (int n = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Engine.Step); n > 0 && !Engine.quit; n--)
                Engine.Frame();
            return Screen();
        }
        // Only active objects are found, so a button on an inactive panel cannot be clicked; a
        // path such as "Guns/1" picks between objects of the same name.
        var target = GameObject.Find(words[0]);
        if (target == null) return "No active object is named " + words[0] + "\n";
        if (words.Length > 1)
            target.SendMessage(words[1], words.Length > 2 ? (object)double.Parse(words[2], CultureInfo.InvariantCulture) : null);
        else if (target.GetComponent<Button>() is Button button && button.enabled)
            button.onClick.Invoke();
        // One frame lets Update react to the click and lets a scene the click requested be built
        // before the screen is drawn.
        if (!Engine.quit) Engine.Frame();
        return Screen();
    }

    /// <summary>The active objects, indented, with what a player would see of each.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var g in Engine.All())
        {
            for (var t = g.transform.parent; t != null; t = t.parent) screen.Append("  ");
            screen.Append(g.name);
            if (g.GetComponent<Text>() is Text text) screen.Append(" \"" + text.text + "\"");
            // A GUITexture colour wins over a Text or Image colour; with neither, white is
            // assumed, which prints nothing.
            var color = g.GetComponent<GUITexture>()?.color ?? g.GetComponent<Graphic>()?.color ?? Color.white;
            // Pure red prints as "red", any other non-white colour as RGBA values; Equals compares
            // alpha too, so half-transparent red prints as RGBA.
            if (!color.Equals(Color.white)) screen.Append(color.Equals(Color.red) ? " red" : " " + color);
            if (g.GetComponent<Image>() is Image image && !image.enabled) screen.Append(" (hidden)");
            if (g.GetComponent<AudioSource>() is AudioSource audio && audio.mute) screen.Append(" muted");
            if (g.GetComponent<Animator>()?.enabled == true) screen.Append(" animating");
            if (g.GetComponent<Animation>()?.isPlaying == true) screen.Append(" fading");
            if (g.transform.position.magnitude > 0) screen.Append(" at " + g.transform.position);
            screen.AppendLine();
        }
        return screen.ToString();
    }

    /// <summary>
    /// An inactive object hides its whole subtree from Find, Screen and the frame's Update calls.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static GameObject At(string name, GameObject parent, float x, float y, float z)
    {
        var g = Make(name, parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static Text MakeText(string name, GameObject parent, string text, bool active = true)
    {
        var t = Make(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The listener passes the Button itself, so one handler shared by many buttons can tell which
    /// was clicked, e.g. level button "2".
    /// </summary>
    static Button MakeButton(string name, GameObject parent, Action<Button> click)
    {
        var g = Make(name, parent);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        b.onClick.AddListener(() => click(b));
        return b;
    }

    static void SplashScene()
    {
        Make("Splash").AddComponent<Splash>();
        Make("UnityAdsManager").AddComponent<UnityAdsManager>();
        Make("GoogleMobileAdsManager").AddComponent<GoogleMobileAdsManager>();
        Make("IAPManager").AddComponent<IAPManager>().levelsCount = LevelsCount;
    }

    static void MainMenuScene()
    {
        var menu = Make("MainMenu");
        menu.AddComponent<AudioSource>();
        var c = menu.AddComponent<mainmenucontroller>();
        var canvas = Make("Canvas");
        // Every button on a panel gets the same MainMenuButtonClick handler, which receives the
        // clicked Button.
        GameObject Panel(string name, bool active, params string[] buttons)
        {
            var panel = Make(name, canvas, active);
            foreach (var b in buttons) MakeButton(b, panel, c.MainMenuButtonClick);
            return panel;
        }
        // Transform.Find searches direct children only, inactive ones too, so it works on panels
        // that start hidden; a wrong name throws NullReferenceException.
        GameObject Child(GameObject g, string name) => g.transform.Find(name).gameObject;

        c.enviornmentHospitalGameObject = Make("EnvironmentHospital");
        c.buttonClickGameObject = Make("ButtonClick");
        c.buttonClickGameObject.AddComponent<AudioSource>();
        c.cashText = MakeText("Cash", canvas, "");
        c.menuPanel = Panel("MenuPanel", true, "mplay");
        c.mainMenuPanel = Panel("MainMenuPanel", false, "play", "store", "settings", "freecash", "moregames", "exit");
        c.exitPanel = Panel("ExitPanel", false, "exityes", "exitno");
        c.settingsPanel = Panel("SettingsPanel", false, "soundon", "soundoff", "musicon", "musicoff", "settingsclose");
        c.soundOn = Child(c.settingsPanel, "soundon");
        c.soundOff = Child(c.settingsPanel, "soundoff");
        c.musicOn = Child(c.settingsPanel, "musicon");
        c.musicOff = Child(c.settingsPanel, "musicoff");

        c.levelSeletionPanel = Panel("LevelSelectionPanel", false, "levelback");
        c.levelsGameObject = Make("Levels", c.levelSeletionPanel);
        c.unlockedLevelSprite = new Sprite { name = "unlocked" };
        // Level buttons are named "1" to "4"; each Button starts disabled, so a click does nothing
        // until it is enabled, and each carries an inactive Text and a Lock child.
        for (int i = 1; i <= LevelsCount; i++)
        {
            var level = MakeButton(i.ToString(), c.levelsGameObject, c.levelsButtonClick);
            level.enabled = false;
            MakeText("Text", level.gameObject, "", false);
            Make("Lock", level.gameObject);
        }

        c.storePanel = Panel("StorePanel", false, "gunequip", "storeback");
        c.equippButtonGameObject = Child(c.storePanel, "gunequip");
        c.buyButtonGameObject = MakeButton("buy", c.storePanel, b => c.buyButtonClick()).gameObject;
        MakeButton("noads", c.storePanel, b => c._NoAdsButton());
        MakeButton("unlocklevels", c.storePanel, b => c._UnlockLevelsButton());
        c.priceText = MakeText("Price", c.storePanel, "");
        c.lockGameObject = Make("GunLock", c.storePanel, false);
        c.notEnoughCashText = MakeText("Message", c.storePanel, "", false).gameObject;
        var gunButtons = Make("Guns", c.storePanel);
        // A root that starts inactive: the guns under it stay off screen while it is inactive,
        // whatever their own state.
        c.storeGameObjects = Make("StoreGameObjects", null, false);
        var gunNames = new[] { "Pistol", "MP5", "AK47" };
        var gunProperties = new[] { "Damage 20  Fire rate 2  Ammo 12", "Damage 25  Fire rate 8  Ammo 30", "Damage 35  Fire rate 6  Ammo 30" };
        // Guns, property texts and prices share an index: 0 Pistol 50, 1 MP5 100, 2 AK47 200.
        c.guns = gunNames.Select(n => Make(n, c.storeGameObjects, false)).ToArray();
        c.gunsproperties = gunNames.Select((n, i) => MakeText(n + "Properties", c.storePanel, gunProperties[i], false).gameObject).ToArray();
        c.gunPrices = new[] { 50, 100, 200 };
        // Gun buttons "1" to "3" share names with level buttons; by name alone, Find returns
        // whichever active one comes first, so "Guns/1" reaches the store's.
        for (int i = 1; i <= gunNames.Length; i++) MakeButton(i.ToString(), gunButtons, c.storeGunsButtonClick);

        var walkerPath = Make("WalkerPath");
        At("W1", walkerPath, 200, 0, 0);
        At("W2", walkerPath, 200, 100, 0);
        var walker = Make("Walker", canvas).AddComponent<uiPathMovement>();
        walker.pathGameObject = walkerPath;
        walker.moveInLoop = true;
    }

    static void GameplayScene()
    {
        var path = Make("Path");
        // The path object itself is the first point, then the corners (0,0,8), (8,0,8) and
        // (8,0,0): a square of side 8 on the ground plane.
        path.AddComponent<pathGizmos>().points = new[] { path, At("P1", path, 0, 0, 8), At("P2", path, 8, 0, 8), At("P3", path, 8, 0, 0) };
        var zombie = At("Zombie", null, 0, 0, 20);
        zombie.tag = "Flesh";
        // A radius-1 sphere at (0,0,20) tagged Flesh and a radius-2 Wall at (20,0,8) are the only
        // colliders Physics.Raycast can hit in this scene.
        zombie.AddComponent<Collider>().radius = 1;
        At("Wall", null, 20, 0, 8).AddComponent<Collider>().radius = 2;
        Make("Crosshair(Clone)").AddComponent<GUITexture>();

        var canvas = Make("Canvas");
        var aim = Make("AimImage", canvas);
        aim.AddComponent<Image>();
        var player = Make("Player");
        player.AddComponent<PlayerPath>().pathGameObject = path;
        player.AddComponent<Pointer>().gunAimImage = aim;
        // The three scripts get Awake, Start and Update each frame in the order they are added
        // here.
        player.AddComponent<PlayerWeapons>();

        var briefing = Make("Briefing", canvas);
        briefing.AddComponent<AudioSource>();
        var b = briefing.AddComponent<brefingText>();
        b.backGround = Make("BriefingBackground", briefing, false);
        b.backGround.AddComponent<Image>();
        b.backGround.AddComponent<Animation>();
        b.brefingTextGameObject = MakeText("BriefingText", b.backGround, "");

        var headShot = Make("HeadShot", canvas).AddComponent<hideMe>();
        headShot.secondsToHide = 1.5f;
        headShot.headShotText = MakeText("HeadShotText", canvas, "HEADSHOT", false).gameObject;

        var sound = Make("SManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SManager>();
        Make("D1").AddComponent<Animator>().enabled = false;
        Make("ED").AddComponent<Animator>().enabled = false;
    }
}
