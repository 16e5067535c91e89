using System;
using System.IO;

// A data folder of the test's own, as a fresh device.
static class Env
{
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        Environment.SetEnvironmentVariable("GAME_PICK_IMAGE", null);
        UnityEngine.PlayerPrefs.DeleteAll();
        return dir;
    }
}
