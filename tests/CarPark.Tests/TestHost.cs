using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs on a fresh engine with its own PlayerPrefs file, the player's scenes and its command code.
public class TestHost : IDisposable
{
    /// <summary>
    /// Static, so only the first instance in the process registers the scenes.
    /// </summary>
    static bool registered;
    /// <summary>
    /// A new file per test keeps saved data from leaking between tests; Dispose deletes it.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "CarParkTest" + Guid.NewGuid().ToString("N") + ".json");

    public TestHost()
    {
        EngineHost.Reset();
        EngineHost.PlayerPrefsPath = prefs;
        // TestPays is static and some tests set it, so it is cleared before each test.
        SDKManager.TestPays = false;
        if (!registered)
        {
            Scenes.RegisterAll();
            registered = true;
        }
    }

    // A new run of the game: everything gone but the saved PlayerPrefs.
    protected void Restart()
    {
        EngineHost.Reset();
        // The same file is kept so saved choices survive, which the Restart checks depend on.
        EngineHost.PlayerPrefsPath = prefs;
    }

    // Opens the scene as the player does, then runs its first frame.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineHost.Step();
        EngineHost.Step();
    }

    protected static void Wait(float seconds)
    {
        Commands.Wait(seconds);
    }

    protected static void Press(KeyCode key)
    {
        Commands.Run("key " + key);
    }

    protected static object Call(string obj, string method, object arg = null)
    {
        // Invariant culture gives the same text on any machine, e.g. false becomes "False" and 0.5
        // becomes "0.5".
        return Commands.Call(obj, method, arg == null ? null : Convert.ToString(arg, CultureInfo.InvariantCulture));
    }

    protected static object Get(string obj, string path)
    {
        return Commands.Get(obj, path);
    }

    protected static string Show()
    {
        return Commands.Show();
    }

    protected static string[] Shown()
    {
        // The last line of Show must start with "shown: "; "shown: Help, Tip1" gives ["Help",
        // "Tip1"], and nothing after the prefix gives an empty array.
        return Show().Split('\n').Last().Substring("shown: ".Length).Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
    }

    protected static GameObject Find(string obj)
    {
        return Commands.Find(obj, false);
    }

    /// <summary>
    /// Reads and writes the live user data, so setting it gives a test its starting cash.
    /// </summary>
    protected static int Money
    {
        get { return Main.Sington().GetUserData().money; }
        set { Main.Sington().GetUserData().money = value; }
    }

    public void Dispose()
    {
        EngineHost.Reset();
        File.Delete(prefs);
    }
}
