using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the example's scene for each test, with its own saved-data folder and, where
/// a test asks, the game server stand-in on a loopback port with the test's own data.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected Stubs.GameServer server;

    static readonly FieldInfo[] globals = typeof(GlobalVars).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral).ToArray();
    static readonly object[] startValues = globals.Select(f => f.GetValue(null)).ToArray();

    protected GameTest()
    {
        ResetGlobals();
        Application.platform = RuntimePlatform.Android;
        Application.persistentDataPath = Path.Combine(dataDir, "files");
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        GameScene.Build("http://127.0.0.1:9/nothing/");
    }

    /// <summary>GlobalVars as a new process has them.</summary>
    protected static void ResetGlobals()
    {
        for (int i = 0; i < globals.Length; i++)
            globals[i].SetValue(null, startValues[i] is IList ? Activator.CreateInstance(globals[i].FieldType) : startValues[i]);
    }

    /// <summary>Starts the server stand-in with this data file text and rebuilds the scene against it.</summary>
    protected void StartServer(string dataJson)
    {
        Serve(dataJson, 0);
        GameScene.Build(server.BaseUrl);
    }

    /// <summary>Starts the server stand-in on the port (0: a free one), leaving the scene as it is.</summary>
    protected void Serve(string dataJson, int port)
    {
        string pictures = Path.Combine(dataDir, "pictures");
        Directory.CreateDirectory(pictures);
        File.WriteAllBytes(Path.Combine(pictures, "a.png"), new byte[] { 1, 2, 3 });
        File.WriteAllText(Path.Combine(dataDir, "server.json"), dataJson);
        server = new Stubs.GameServer(Path.Combine(dataDir, "server.json"), pictures);
        server.Start(port);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    /// <summary>Runs frames, a few milliseconds apart, until the condition holds.</summary>
    protected static void RunUntil(Func<bool> condition, int timeoutMs = 8000)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
        while (!condition() && DateTime.UtcNow < end)
        {
            Engine.RunFrame();
            Thread.Sleep(3);
        }
        Assert.True(condition(), "timed out");
    }

    protected static string Run(string command)
    {
        var output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }

    protected static GameObject Find(string path) => Commands.Find(path);
    protected static string Label(string path) => Find(path).GetComponent<UILabel>().text;
    protected static string Sprite(string path) => Find(path).GetComponent<UISprite>().spriteName;
    protected static bool Shown(string path) => Find(path).activeInHierarchy;
    protected static bool Loading => Find("PrefabRoot").transform.Cast<Transform>().Any(t => t.name == "Popup_Loding");

    /// <summary>Presses the back key and lets the frame that reads it run.</summary>
    protected static void Back()
    {
        Input.ReleaseKey(KeyCode.Escape);
        Frames(1);
    }

    public void Dispose()
    {
        Engine.Reset();
        server?.Dispose();
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }
}
