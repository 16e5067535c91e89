using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// A device of the test's own: a fresh data folder, online, nothing picked in the gallery; the
// game booted and played as the start does, by the same commands.
static class Env
{
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", null);
        Environment.SetEnvironmentVariable("GAME_LANGUAGE", null);
        StandIn.Boot(null);
        return dir;
    }

    // Boots the game on this data folder and plays until the main menu is up.
    public static void Start(float seconds = 14f)
    {
        _Host.Boot();
        Do("wait " + seconds);
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) _Host.Run(c);
    }

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static T Get<T>(string name) where T : Component => _Host.Find(name).GetComponent<T>();

    public static bool Reported(string text) => StandIn.Reports.Any(r => r.Contains(text));

    public static void NoErrors() => Assert.Empty(StandIn.Errors);
}
