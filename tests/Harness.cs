// Starts the game the way the example does (its scenes, the Loading scene first) in a save folder of its
// own, and drives it through the device as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public readonly string SaveDir;
    public readonly List<string> Log = new List<string>();

    /// <summary>Starts the game; with a save folder from an earlier run it is a returning player.</summary>
    public Game(string saveDir = null)
    {
        SaveDir = saveDir ?? Directory.CreateTempSubdirectory("fishing-test").FullName;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveDir);
        Player.Reset();
        // The ad logic is a plain singleton whose counters would outlive the run.
        typeof(Singleton<GL_AD_Logic>).GetField("_inst", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        Application.logMessageReceived += OnLog;
        GameScenes.Register();
        Player.LoadFirstScene("Loading");
        Wait(0.5f);
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        Log.Add(condition);
    }

    public static GL_Game Main { get { return GL_Game._instance; } }
    public static GL_CoreData Data { get { return GL_CoreData._instance; } }
    public static SerializableData Save { get { return GL_CoreData._instance._data; } }

    public void Wait(float seconds)
    {
        Player.Run(seconds);
    }

    /// <summary>Closes the new player's tutorial, which enters WaterUp.</summary>
    public Game Begin()
    {
        Assert.True(Click("Win_Tutorial/btn_close"));
        Wait(0.5f);
        return this;
    }

    public bool Click(string path)
    {
        return Device.Click(path);
    }

    public GameObject UI(string path)
    {
        Transform t = GameObject.Find("UGUIRoot").transform.Find(path);
        return t == null ? null : t.gameObject;
    }

    public string Text(string path)
    {
        return UI(path).GetComponent<Text>().text;
    }

    public bool Shown(string window)
    {
        GameObject w = UI(window);
        return w != null && w.activeInHierarchy;
    }

    public bool Pressable(string path)
    {
        return UI(path).GetComponent<Button>().IsInteractable();
    }

    /// <summary>Casts and waits until the line is back and the end window counts the catch.</summary>
    public void FishRound()
    {
        Device.Tap(540, 960);
        for (int i = 0; i < 60 * 30 && Main.GameState != EGameState.Settlement; i++)
        {
            Player.Frame();
        }
        Assert.Equal(EGameState.Settlement, Main.GameState);
        Wait(4f);
    }

    /// <summary>Taps the water to cast and waits until the hook is down and fishing.</summary>
    public void Cast()
    {
        Device.Tap(540, 960);
        WaitFor(EFishingState.Fishing);
    }

    /// <summary>Runs frames until the fisherman reaches the state (at most 20 s).</summary>
    public void WaitFor(EFishingState state)
    {
        for (int i = 0; i < 60 * 20 && Main._fisherman.FishingState != state; i++)
        {
            Player.Frame();
        }
        Assert.Equal(state, Main._fisherman.FishingState);
    }

    public bool Logged(string part)
    {
        return Log.Exists(l => l.Contains(part));
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Assert.Equal(0, Player.ExceptionCount);
        Assert.DoesNotContain(Log, l => l.Contains("沒有找到") || l.Contains("未找到") || l.Contains("没有加载到资源"));
    }
}

public static class Saves
{
    /// <summary>Writes a save through the game's own file code, as a session that ended earlier would have.</summary>
    public static void Write(string dir, SerializableData data)
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
        GL_FileReadWirte file = new GL_FileReadWirte();
        file.Init("FishData");
        file.Write(data);
    }

    /// <summary>A save folder of a new player's progress (changed by edit), last played that many minutes ago.</summary>
    public static string AwayFor(double minutes, Action<SerializableData> edit = null)
    {
        string dir = Directory.CreateTempSubdirectory("fishing-test").FullName;
        SerializableData away = new SerializableData();
        away.Init();
        away._recordMinute = new GL_Time().RecordMinute() - minutes;
        if (edit != null)
        {
            edit(away);
        }
        Write(dir, away);
        return dir;
    }

    /// <summary>A live fish of the field of that type, brought to the hook the way a fish swims into it.</summary>
    public static GL_Fish SwimToHook(EFishType type)
    {
        for (int wave = 0; wave < 20; wave++)
        {
            foreach (GL_Fish f in UnityEngine.Object.FindObjectsOfType<GL_Fish>())
            {
                if (f._fishType == type && f.FishState == EFishState.Live)
                {
                    f.RebirthFish(Game.Main.FishhookPosition, (int)EFishForward.Right);
                    Player.Frame();
                    return f;
                }
            }
            // None of that kind swims in this field yet: the fish system spawns another wave.
            UnityEngine.Object.FindObjectOfType<GL_FishSystem>().AllRefresh(Game.Data._fishingRodLengthReal);
        }
        throw new InvalidOperationException("no live fish of type " + type);
    }
}
