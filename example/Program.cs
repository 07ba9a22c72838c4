// The host program: does the engine's part for the scripts in src/. It loads the first scene,
// runs the frames in the Unity stand-in, takes typed input a line at a time and prints what the
// game shows. Settings: --prefs FILE (or GAME_PREFS), the PlayerPrefs file; --seed N (or
// GAME_SEED), the random seed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

string Setting(string flag, string variable)
{
    int i = Array.IndexOf(args, flag);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variable);
}

Engine.Reset(Setting("--prefs", "GAME_PREFS") ?? Path.Combine(Path.GetTempPath(), "game-playerprefs.txt"),
    int.Parse(Setting("--seed", "GAME_SEED") ?? Environment.TickCount.ToString()));
Scenes.Register();
Engine.Load("loader");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = string.Join(" ", word.Take(word.Length > 0 && word[0] == "key" ? 2 : 1));
    if (command == "wait" && word.Length == 2 && float.TryParse(word[1], out float seconds))
    {
        for (int frame = 0; frame < Math.Round(seconds * 60) && !Engine.quit; frame++)
            Engine.Frame();
    }
    else if ((command == "touch" || command == "tap") && word.Length == 3
        && float.TryParse(word[1], out float x) && float.TryParse(word[2], out float y))
    {
        if (command == "touch")
            Engine.Touch(x, y);
        else
        {
            Engine.Tap(x, y);
            Engine.Frame();
        }
    }
    else if (command == "release")
        Engine.Release();
    else if (command == "key escape")
    {
        Engine.Key(KeyCode.Escape);
        Engine.Frame();
    }
    else if (command == "show")
    {
        Console.WriteLine($"scene {Application.loadedLevelName}, {Time.timeSinceLevelLoad:0.0} s since load, Score {PlayerPrefs.GetInt("Score")}");
        Console.WriteLine("objects:");
        foreach (var o in Engine.Objects)
        {
            var material = o.renderer?.material;
            var offset = material?.GetTextureOffset("_MainTex") ?? new Vector2();
            Console.WriteLine($"  {o.name} at {o.transform.position}"
                + (material?.mainTexture != null ? $" texture {material.mainTexture.name}" : "")
                + (offset.x != 0 || offset.y != 0 ? $" offset {offset}" : ""));
        }
        var player = GameObject.Find("player");
        if (player != null)
            Console.WriteLine($"player at {player.transform.position}");
        Console.WriteLine("gui: " + string.Join("; ", Engine.drawn));
    }
    else
        Console.WriteLine("commands: wait S | touch X Y | release | tap X Y | key escape | show");
}
if (Engine.quit)
    Console.WriteLine("Application.Quit: the game has ended");
