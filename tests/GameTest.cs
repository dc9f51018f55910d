using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the scene that the start builds, on the stand-in's frame loop, with a fresh PlayerPrefs folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _dataPath = Path.Combine(Path.GetTempPath(), "nyanko-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // No ad switch server answers unless a test starts one.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + FreePort());
    }

    protected static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    protected static SaveData data
    {
        get { return SaveManager.finder.cached.data; }
    }

    protected static string screen
    {
        get { return ScreenManager.finder.cached.stateManager.currentStateName; }
    }

    protected static Dialog dialog
    {
        get { return DialogManager.finder.cached.current; }
    }

    protected void Boot()
    {
        CharacterCollectionView.ResetCurrentPage();
        Scene.Load(_dataPath);
        FrameLoop.Frame();
    }

    protected void FinishTutorial()
    {
        Boot();
        data.progress = 100;
        SaveManager.finder.cached.Save();
        Boot();
    }

    protected static void GoTo(string name)
    {
        ScreenManager.finder.cached.GoTo(name);
        FrameLoop.Frame();
    }

    protected static void Tap(string name)
    {
        Host.Tap(name);
        FrameLoop.Frame();
    }

    protected static void Press(string name, bool pressed)
    {
        FrameLoop.SendMessage(Host.Find(name), "OnPress", pressed);
        FrameLoop.Frame();
    }

    protected static void RunUntil(Func<bool> condition, float seconds = 10f)
    {
        for (int frame = 0; frame < seconds / FrameLoop.FrameTime && !condition(); frame++)
        {
            FrameLoop.Frame();
        }
    }

    protected static GameObject Any(string name)
    {
        return Array.FindLast(FrameLoop.AllObjects(), g => g.name == name);
    }

    protected static string Label(string name)
    {
        return Host.Find(name).GetComponent<UILabel>().text;
    }

    public void Dispose()
    {
        FrameLoop.Reset();
        if (Directory.Exists(_dataPath))
        {
            Directory.Delete(_dataPath, true);
        }
    }
}
