using System.Linq;
using Xunit;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes as example/ builds them, in the engine stand-in.</summary>
static class Play
{
    public static void Start(string scene, string prefsFile = null)
    {
        Engine.Reset(prefsFile, 1);
        Scenes.Register();
        Engine.Load(scene);
        Spawner = Find("spawner")?.GetComponent<enemyspawner>();
    }

    /// <summary>The scene's spawner; its prefab fields stay at hand after Quiet removes it.</summary>
    public static enemyspawner Spawner;

    /// <summary>The game scene with the spawner switched off, so nothing comes in unasked.</summary>
    public static GameObject Quiet()
    {
        Start("game");
        Object.Destroy(Spawner.gameObject);
        Engine.Frame();
        return Find("player");
    }

    public static void Wait(float seconds, float frame = 1 / 60f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += frame)
            Engine.Frame(frame);
    }

    public static void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Engine.Frame();
    }

    public static void Escape()
    {
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>Runs frames until something new comes into the scene; the names of what came.</summary>
    public static string[] Volley()
    {
        var before = Engine.Objects.ToHashSet();
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            var made = Engine.Objects.Where(o => !before.Contains(o)).Select(o => o.name).ToArray();
            if (made.Length > 0)
                return made;
        }
        return new string[0];
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static int Count(string name) => Engine.Objects.Count(o => o.name == name + "(Clone)");
    public static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
    public static weaponsystem Weapons => Get<weaponsystem>("player");

    public static int Score => PlayerPrefs.GetInt("Score");

    public static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);

    public static GameObject Spawn(GameObject prefab, float x, float z = 0, float y = 1) =>
        (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.Euler(90, 270, 0));
}
