// The start: does the engine's part for the game's scripts. It registers the scenes in build order
// and builds each from the scripts with their serialized fields set, feeds pad input read from
// standard input, runs frames and prints what the screen would show.
//   dotnet run --project example -- PADS [SCENE] < script
// Each input line is FRAMES [KEY ...] [AXIS=VALUE ...]: that many frames holding those keys and axes.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start(args.Length > 0 ? int.Parse(args[0]) : 1, args.Length > 1 ? args[1] : "Splash");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Run(line);
            Console.Write(Show());
        }
    }

    /// <summary>Registers the scenes for that many pads and loads the first, by name or build index.</summary>
    public static void Start(int pads, string scene)
    {
        Engine.Reset();
        Engine.Pads = pads;
        Engine.Layers["Explosion"] = 8;
        Engine.Scenes.Add(("Splash", Splash));
        Engine.Scenes.Add(("MainMenu", MainMenu));
        Engine.Scenes.Add(("Controls", Controls));
        for (int i = 3; i <= 12; i++) Engine.Scenes.Add((i == 3 ? "Game" : "Level" + i, Game));
        Engine.Scenes.Add(("ColorWheel", ColorWheel));
        Engine.Load(int.TryParse(scene, out int index) ? index : Engine.Scenes.FindIndex(s => s.name == scene));
    }

    /// <summary>Runs one input line: FRAMES [KEY ...] [AXIS=VALUE ...].</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Engine.Keys.Clear();
        Engine.Axes.Clear();
        foreach (string word in words.Skip(1))
        {
            string[] axis = word.Split('=');
            if (axis.Length == 2) Engine.Axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            else Engine.Keys.Add(Enum.Parse<KeyCode>(word));
        }
        for (int i = int.Parse(words[0]); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
    }

    /// <summary>The active scene and time, then each active object with what it shows.</summary>
    public static string Show()
    {
        var text = new StringBuilder($"scene {Engine.Scenes[Engine.SceneIndex].name} ({Engine.SceneIndex}) time {Time.time:0.00}{(Engine.QuitRequested ? " quit" : "")}\n");
        foreach (GameObject go in Engine.Objects)
        {
            Vector3 position = go.transform.position;
            text.Append($"  {go.name} ({position.x:0.00}, {position.y:0.00})");
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null) text.Append(" sprite " + Rgba(sprite.color) + (sprite.enabled ? "" : " hidden"));
            Image image = go.GetComponent<Image>();
            if (image != null) text.Append($" image {Rgba(image.color)} fill {image.fillAmount:0.00}");
            Player player = go.GetComponent<Player>();
            if (player != null) text.Append($" score {player.GetScore():0.00}");
            Camera camera = go.GetComponent<Camera>();
            if (camera != null) text.Append($" size {camera.orthographicSize:0.00}");
            text.AppendLine();
        }
        return text.ToString();
    }

    static string Rgba(Color c) => $"({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})";

    static GameObject Controller() => Engine.Add<Controller>(Engine.Prefab("Controller")).gameObject;

    /// <summary>A scene object, or a prefab, at that place with a box collider of that size.</summary>
    static GameObject Box(GameObject go, float x, float y, float width, float height, bool trigger)
    {
        go.transform.position = new Vector3(x, y);
        Engine.Add<BoxCollider2D>(go, "size", new Vector2(width, height), "isTrigger", trigger);
        return go;
    }

    static GameObject Child(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>The Game scene; levels 4 to 12 are laid out the same.</summary>
    static void Game()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        Engine.Add<Camera>(camera);
        Engine.Add<CameraScript>(camera, "MaxDistance", 10f, "offset", new Vector3(0, 1, -10));
        Canvas canvas = Engine.Add<Canvas>(new GameObject("Canvas"));
        var meters = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            meters[i] = Engine.Prefab("Meter" + (i + 1));
            Image fill = Engine.Add<Image>(Child(meters[i], Engine.Prefab("Fill")));
            Engine.Add<fillscript>(meters[i], "myFill", fill);
        }
        Engine.Add<ScoreManager>(new GameObject("ScoreManager"), "ScoreToWin", 5f, "myCanvas", canvas,
            "scoreMeters", meters, "scoreLocations", new Vector2[4], "scoreScale", new Vector2(1, 1));
        Engine.Add<KnockerUpper>(new GameObject("KnockerUpper"), "controllerPrefab", Controller(), "playerPrefab", PlayerPrefab());
        Box(new GameObject("Ground") { tag = "Ground" }, 0, -3, 30, 1, false);
        GameObject hill = Box(new GameObject("Hill"), 3, -2, 2, 1, true);
        Engine.Add<SpriteRenderer>(hill, "color", new Color(1, 1, 1, .3f));
        Engine.Add<ScorePoint>(hill, "pointsPerSecond", 1f);
        Engine.Add<SpriteRenderer>(new GameObject("BackgroundOverlay"), "color", new Color(0, 0, 0, .5f));
        GameObject stand = Box(new GameObject("CrownStand"), -5, -2, 1, 1, true);
        Engine.Add<DestroyUICrown>(stand);
        GameObject floating = Child(stand, new GameObject("FloatingCrown"));
        Engine.Add<SpriteRenderer>(floating);
        Engine.Add<FloatingCrown>(floating, "offsetY", -1f, "floatStrength", .25f);
        Engine.Add<BlackholeDestroy>(new GameObject("Blackhole"));
    }

    static GameObject PlayerPrefab()
    {
        GameObject explosion = Box(Engine.Prefab("Explosion"), 0, 0, 1, 1, true);
        explosion.layer = 8;
        Engine.Add<SpriteRenderer>(explosion);
        Engine.Add<Explosion>(explosion);
        GameObject projectile = Box(Engine.Prefab("Projectile"), 0, 0, .2f, .2f, true);
        Engine.Add<SpriteRenderer>(projectile);
        Engine.Add<Rigidbody2D>(projectile, "gravityScale", 0f);
        Engine.Add<Projectile>(projectile, "explosion", explosion);
        GameObject crown = Engine.Prefab("Crown");
        GameObject crownSprite = Child(crown, Engine.Prefab("CrownSprite"));
        Engine.Add<SpriteRenderer>(crownSprite);
        Engine.Add<CrownScript>(crown, "child", crownSprite);

        GameObject player = Box(Engine.Prefab("Player"), 0, -2, .5f, 1, false);
        player.tag = "Player";
        Engine.Add<SpriteRenderer>(player);
        Engine.Add<Rigidbody2D>(player);
        Engine.Add<Animator>(player);
        Engine.Add<AudioSource>(player, "clipLength", .5f);
        Engine.Add<ScreenWrap>(player, "WidthMax", 9f, "WidthMin", -9f);
        Engine.Add<Player>(player, "crownPrefab", crown, "projectile", projectile, "jumpForce", 300f, "moveForce", 20f,
            "shootForce", 300f, "rubberBand", 300f, "playerColors", new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) });
        return player;
    }

    static void Splash()
    {
        var splash = new GameObject("Splash");
        Engine.Add<Image>(splash);
        Engine.Add<SplashManager>(splash, "FADE_FRAMES", 10);
        Engine.Add<ControllerRoot>(new GameObject("ControllerRoot"));
    }

    static void MainMenu()
    {
        var menu = new GameObject("MainMenu");
        Engine.Add<Image>(menu);
        Engine.Add<MainMenuManager>(menu, "FADE_FRAMES", 10);
    }

    static void Controls() => Engine.Add<ControlsManager>(new GameObject("Controls"));

    static void ColorWheel()
    {
        Engine.Add<ColorWheelManager>(new GameObject("ColorWheel"));
        var marker = new GameObject("Marker");
        Engine.Add<SpriteRenderer>(marker);
        Engine.Add<ColorPlayerScript>(marker, "center", new Vector2(0, 1), "distance", 3f);
        Engine.Add<KnockerUpper>(new GameObject("KnockerUpper"), "controllerPrefab", Controller());
    }
}
