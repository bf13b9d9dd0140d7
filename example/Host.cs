// The host's part of the engine: builds the scenes "start", "location1", "location2" and "final" as plain
// objects with no art, loads "start" and turns typed commands (one a line) into pointer input, button
// clicks and frames: press X Y, drag X Y, release, click NAME [N], wait S, show. Each command first
// closes an interstitial on screen, as the player would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from standard input: Main calls Boot, then hands each line to Command until
/// input ends. Boot registers one builder method per scene name in Engine.scenes and asks for
/// "start". The engine calls a builder when a load is pending, and the builder wires components,
/// boxes and button callbacks onto plain objects. Every input command ends in one or more
/// Engine.Frame calls of Step seconds, so all state between commands lives in Engine, Input and
/// Time. Boot has to run before the first Command, or no scene exists for the commands to act on.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame is 1/60 s of real time, so "wait 0.5" runs Math.Round(0.5 / Step) = 30 frames.
    /// </summary>
    const float Step = 1 / 60f;

    public static void Main()
    {
        // LoadLevel only records the scene as pending, so Boot has to end with a frame for "start"
        // to exist before the first command.
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }

    /// <summary>Registers the scenes and loads "start" on an 800 x 480 screen.</summary>
    public static void Boot()
    {
        // The camera maps pointer positions through this size: with orthographicSize 5, one pixel
        // is 10 / 480 world units, so "press 600 200" lands at about (4.17, -0.83) for a camera at
        // the origin.
        Screen.width = 800;
        Screen.height = 480;
        Engine.scenes["start"] = StartScene;
        // Both location names share one builder, so those two levels get the same layout, and any
        // difference between them has to come from the scripts.
        Engine.scenes["location1"] = Engine.scenes["location2"] = LocationScene;
        Engine.scenes["final"] = FinalScene;
        Application.LoadLevel("start");
        // A zero step leaves Time.time unchanged while the frame performs the pending load and
        // runs Awake, OnEnable and Start of the new objects.
        Engine.Frame(0);
    }

    public static void Command(string line)
    {
        // Runs of spaces are dropped, so a blank line gives no words, FirstOrDefault gives null
        // and the null case does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This runs before every command, even a blank or unknown one, so a shown interstitial is
        // closed and its AdClosed handlers run before the command takes effect.
        GoogleMobileAds.Api.InterstitialAd.Close();
        switch (words.FirstOrDefault())
        {
            case "press":
            case "drag":
                // Press and drag do the same thing; Input.Step tells them apart, so the first
                // frame with held set reports a button-down and later ones only a held button.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Input.held = true;
                Engine.Frame(Step);
                break;
            case "release":
                Input.held = false;
                Engine.Frame(Step);
                break;
            case "click":
                // Buttons are matched by name among active objects in creation order, and N is
                // 1-based: "click Restart 2" picks the second active Restart. An N beyond the
                // matches, or 0, gives null and only the frame runs.
                Button button = Engine.objects.Where(o => o.name == words[1] && o.activeInHierarchy).Select(o => o.GetComponent<Button>())
                    .Where(b => b != null).ElementAtOrDefault(words.Length > 2 ? int.Parse(words[2]) - 1 : 0);
                // onClick gets the button's own object, so one callback serves every clone of a
                // button.
                if (button != null && button.interactable) button.onClick(button.gameObject);
                Engine.Frame(Step);
                break;
            case "wait":
                // The count is rounded, so "wait 0.01" still runs one frame and "wait 0" runs
                // none; each frame scales its step by Time.timeScale, so a paused game time does
                // not advance.
                for (int i = (int)Math.Round(Number(words[1]) / Step); i > 0; i--) Engine.Frame(Step);
                break;
            case "show":
                // Only roots still in Engine.objects are printed, so prefab templates removed by
                // Engine.Asset never show.
                foreach (GameObject root in Engine.Roots()) Show(root, "");
                Console.WriteLine("banner " + (Admob.instance.bannerView.IsShown ? "shown" : "hidden"));
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object hides its whole subtree, even children that are active themselves.
        if (!go.activeSelf) return;
        Color? colour = go.GetComponent<Image>()?.color;
        Console.WriteLine(indent + go.name + " (" + Format(go.transform.position.x) + ", " + Format(go.transform.position.y) + ")"
            + (go.GetComponent<Text>() is Text text ? " text \"" + text.text + "\"" : "")
            + (go.GetComponent<Slider>() is Slider slider ? " slider " + Format(slider.value) : "")
            + (colour is Color c ? " colour " + Format(c.r) + " " + Format(c.g) + " " + Format(c.b) : "")
            + (go.GetComponent<Button>() is Button button ? (button.interactable ? " button" : " button not interactable") : "")
            + (go.renderer is Renderer renderer ? (renderer.enabled ? " renderer on" : " renderer off") : ""));
        foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Format(float value)
    {
        // Drops trailing zeros after at most two decimals: 1 prints "1", 0.5 prints "0.5" and
        // 3.456 prints "3.46", whatever the machine's locale.
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects; the tag is what
    /// FindGameObjectWithTag and Camera.main search by.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    static GameObject At(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject AddButton(GameObject parent, string name, Action<GameObject> onClick)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().onClick = onClick;
        return go;
    }

    static void AddLabel(GameObject go, string key)
    {
        go.AddComponent<Text>().text = key;
        go.AddComponent<TextTranslate>();
    }

    static void AddMainCamera()
    {
        // The MainCamera tag is what Camera.main looks up, so the pointer mapping depends on this
        // object.
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    static void AddBox(string tag, float x, float y, float width, float height, bool trigger)
    {
        // Each box is named and tagged with the same word, so scripts can tell the boxes apart by
        // tag and "show" lists them by that word.
        BoxCollider2D box = At(Make(tag, null, tag), x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void StartScene()
    {
        AddMainCamera();
        Make("GameControl").AddComponent<GameControl>();
        Make("Admob").AddComponent<Admob>();
        // The callback reads BtnLevel from the clicked object, so it works on each clone that
        // LevelGrid makes from this template.
        GameObject level = AddButton(null, "BtnLevel", go => go.GetComponent<BtnLevel>().StartLevel());
        level.AddComponent<BtnLevel>();
        Make("Text", level).AddComponent<Text>();
        foreach (string name in new[] { "star1", "star2", "star3", "lock", "finish" })
        {
            GameObject child = Make(name, level);
            if (name.StartsWith("star")) child.AddComponent<Image>();
            // Clones copy activeSelf, so stars, lock and finish start hidden on every level button
            // until a script shows them.
            child.SetActive(false);
        }
        // Asset removes the template and its children from the live objects, so only LevelGrid's
        // copies can be clicked or shown.
        Make("LevelGrid").AddComponent<LevelGrid>().levButton = Engine.Asset(level);
        Make("Banner").AddComponent<AdmobOnEnable>();
        AddButton(null, "Like", go => go.GetComponent<LikeButton>().GoToStore()).AddComponent<LikeButton>();
        foreach (string language in new[] { "English", "Russian", "Chinese", "German" })
            AddButton(null, language, go => GameControl.instance.SetLang(language));
        AddLabel(Make("Title"), "TITLE");
    }

    static void LocationScene()
    {
        AddMainCamera();
        GameObject logicObject = Make("LevelLogic");
        LevelLogic logic = logicObject.AddComponent<LevelLogic>();
        logic.googleAnalytics = logicObject.AddComponent<GoogleAnalyticsV3>();

        GameObject dot = Make("dot");
        dot.AddComponent<Renderer>();
        GameObject ballObject = At(Make("Ball", null, "ball"), 3.5f, -2.5f);
        Ball ball = ballObject.AddComponent<Ball>();
        ballObject.AddComponent<Rigidbody2D>().mass = 0.45f;
        ballObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        ballObject.AddComponent<AudioSource>();
        ball.aimDot = Engine.Asset(dot);
        ball.shadow = Make("shadow");
        ball.shade = Make("shade", ballObject);
        ball.sfxHit = Clip("hit");
        ball.sfxRing = Clip("ring");
        ball.sfxRingBack = Clip("ringBack");
        ball.sfxDeck = Clip("deck");
        ball.sfxNet = Clip("net");
        ball.sfxSwing = Clip("swing");

        // The ball starts in StartArea and is shot to the left: up through triggerup, then triggerdown.
        AddBox("StartArea", 3.5f, -2.5f, 0.5f, 0.5f, true);
        // Centred at (3.5, -1) with size 7 x 6, this box spans x from 0 to 7 and y from -4 to 2,
        // covering the pointer at (4.17, -0.83) in the example above.
        AddBox("TouchArea", 3.5f, -1, 7, 6, true);
        AddBox("triggerup", -4.5f, 1.3f, 1.6f, 0.4f, true);
        AddBox("triggerdown", -4.5f, 0.7f, 1.6f, 0.4f, true);
        AddBox("ring", -3.6f, 0.8f, 0.4f, 0.8f, false);
        AddBox("ringBack", -5.4f, 0.8f, 0.4f, 0.8f, false);
        AddBox("deck", -5.7f, 2.5f, 0.4f, 2.6f, false);
        // The floor spans y from -6 to -5 and 40 units across, so the ball enters it whichever way
        // it falls out of play.
        AddBox("floor", 0, -5.5f, 40, 1, false);
        GameObject net = At(Make("Net"), -4.5f, 0.5f);
        // The Animator sits on the Net object, so its triggers print as "animation Net" and a
        // trigger name.
        net.AddComponent<Net>().net = net.AddComponent<Animator>();

        GameObject canvas = Make("Canvas");
        logic.levelUICanvas = canvas.AddComponent<Canvas>();
        LevelUI ui = canvas.AddComponent<LevelUI>();
        canvas.AddComponent<AudioSource>();
        ui.levelLogic = logicObject;
        ui.sfxWin = Clip("win");
        ui.sfxWinExcelent = Clip("winExcellent");
        ui.pausePanel = Make("PausePanel", canvas);
        ui.losePanel = Make("LosePanel", canvas);
        ui.winPanel = Make("WinPanel", canvas);
        GameObject stars = Make("StarPanel", ui.winPanel);
        for (int i = 1; i <= 3; i++) Make("star" + i, stars).AddComponent<Image>();
        ui.levelInfoPanel = Make("LevelInfoPanel", canvas);
        Make("Text", ui.levelInfoPanel).AddComponent<Text>();
        ui.textBalls = Make("Balls", canvas).AddComponent<Text>();
        ui.textScore = Make("Score", canvas).AddComponent<Text>();
        ui.timeSlider = Make("Time", canvas).AddComponent<Slider>();
        ui.cursor = Make("Cursor", canvas).AddComponent<Animator>();
        // Only active buttons match a click, so the one Pause button is always "click Pause" while
        // the panels stay hidden.
        AddLabel(Make("Text", AddButton(canvas, "Pause", go => ui.Pause())), "PAUSE");
        foreach (GameObject panel in new[] { ui.pausePanel, ui.losePanel, ui.winPanel })
        {
            // Each panel gets its own Restart and Exit, so when more than one panel is active, N
            // picks between them in the order pause, lose, win.
            AddLabel(Make("Text", AddButton(panel, "Restart", go => ui.Restart())), "RESTART");
            AddLabel(Make("Text", AddButton(panel, "Exit", go => ui.Exit())), "EXIT");
        }
        AddLabel(Make("Text", AddButton(ui.winPanel, "Next", go => ui.Next())), "NEXT");
    }

    static void FinalScene()
    {
        AddMainCamera();
        Make("FinalReload").AddComponent<FinalReload>();
        AddLabel(Make("Thanks"), "THANKS");
    }
}
