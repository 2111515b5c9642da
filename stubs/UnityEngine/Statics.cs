// Stand-in for the Unity engine (not Unity): time, pad input, screen, log, quit, layers and scene
// loads, over the state that Engine keeps and the start (example/) fills.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.Step;
        public static float time { get; internal set; }
    }

    /// <summary>
    /// JoystickButtonN is button N on any pad, JoystickMButtonN button N on pad M: the code is
    /// 330 + 20 * M + N, as the pad and button are read back from it.
    /// </summary>
    public enum KeyCode
    {
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton7 = 337,
        Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button7 = 357,
        Joystick2Button0 = 370, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button7 = 377,
        Joystick3Button0 = 390, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button7 = 397,
        Joystick4Button0 = 410, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button7 = 417,
    }

    public static class Input
    {
        public static string[] GetJoystickNames() => Enumerable.Range(1, Engine.Pads).Select(i => "Pad " + i).ToArray();

        public static float GetAxisRaw(string axisName) => Engine.Axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetKey(KeyCode key) => Engine.Keys.Any(held => Matches(key, held));

        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Any(held => Matches(key, held));

        public static bool anyKeyDown => Engine.Keys.Any(held => !Engine.lastKeys.Contains(held));

        /// <summary>A code for any pad is met by that button on every pad.</summary>
        static bool Matches(KeyCode asked, KeyCode held) =>
            asked == held || ((int)asked - 330) / 20 == 0 && ((int)asked - 330) % 20 == ((int)held - 330) % 20;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class LayerMask
    {
        public static int NameToLayer(string layerName) => Engine.Layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.Scenes.FindIndex(s => s.name == sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.SceneIndex };
    }
}
