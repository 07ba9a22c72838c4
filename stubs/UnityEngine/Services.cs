// Stand-in for the Unity engine: time, scenes, screen, input, GUI and saved settings.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, levelLoad;
        internal static float frameDelta;
        internal static bool inFixedStep;

        /// <summary>0 stops scaled time: no fixed steps, invokes or waits.</summary>
        public static float timeScale = 1;

        /// <summary>Inside FixedUpdate, the fixed step.</summary>
        public static float deltaTime => inFixedStep ? Engine.FixedStep : frameDelta;
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)(now - levelLoad);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.nextLevel = name;

        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
    }

    public static class Input
    {
        internal static Vector2? finger;
        internal static Vector2 fingerMove;
        internal static KeyCode? key;

        public static int touchCount => finger == null ? 0 : 1;
        /// <summary>
        /// The index is ignored and the one finger is always returned, unlike Unity, where the
        /// index picks among the current touches.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = finger.Value, deltaPosition = fingerMove };
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public class GUIStyle
    {
        public int fontSize;

        /// <summary>
        /// The style name is ignored and a default style is made, unlike Unity, which looks the
        /// name up in the current skin.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => new GUIStyle();
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles;
    }

    /// <summary>Records what it draws; a button is pressed in the frame the host taps inside it.</summary>
    public static class GUI
    {
        internal static Vector2? tap;

        public static bool Button(Rect position, string text) => Pressed(position, $"button \"{text}\" {position}");
        public static bool Button(Rect position, Texture image) => Pressed(position, $"button [{image?.name}] {position}");
        public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image);
        public static void Label(Rect position, string text, GUIStyle style) => Engine.drawn.Add($"label \"{text}\" {position}");
        public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add($"texture [{image?.name}] {position}");

        static bool Pressed(Rect position, string drawn)
        {
            Engine.drawn.Add(drawn);
            return tap is Vector2 p && position.Contains(p);
        }
    }

    /// <summary>Kept in memory, written to a file on Save and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        internal static string file;
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        internal static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetString(string key, string value) => strings[key] = value;
        public static string GetString(string key) => strings.GetValueOrDefault(key, "");

        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, ints.Select(p => $"int\t{p.Key}\t{p.Value}").Concat(strings.Select(p => $"string\t{p.Key}\t{p.Value}")));
        }

        internal static void Load(string path)
        {
            file = path;
            ints.Clear();
            strings.Clear();
            if (path != null && File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                    if (line[0] == "int")
                        ints[line[1]] = int.Parse(line[2]);
                    else
                        strings[line[1]] = line[2];
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing here, unlike Unity, which unloads unreferenced assets
        /// and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
