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
        Engine.Scenes.Add(("Splash", Splash));
        Engine.Scenes.Add(("MainMenu", MainMenu));
        Engine.Scenes.Add(("Controls", Controls));
        for (int i = 3; i <= 12; i++) Engine.Scenes.Add((i == 3 ? "Game" : "Level" + i, () => { }));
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
            text.AppendLine();
        }
        return text.ToString();
    }

    static string Rgba(Color c) => $"({c.r:0.00}, {c.g:0.00}, {c.b:0.00}, {c.a:0.00})";

    static GameObject Controller() => Engine.Add<Controller>(Engine.Prefab("Controller")).gameObject;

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
