using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GlobalStats;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game from its start (scene 0 of example/Scenes.cs) with its saved settings in a folder of its
/// own, driven as the console host drives it; each command returns the lines it printed.
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly List<string> Out = new List<string>();
    readonly string dir = Directory.CreateTempSubdirectory("knife-game-").FullName;
    readonly bool zoneImage;

    public GameRun(bool zoneImage = false)
    {
        this.zoneImage = zoneImage;
        Restart();
    }

    /// <summary>Quits and starts again on the same saved settings.</summary>
    public void Restart()
    {
        Player.Reset(dir);
        Player.Print = Out.Add;
        UnityEngine.Random.InitState(1);
        Scenes.Register(zoneImage);
        SceneManager.LoadScene(0);
        Player.Run(0.5f);
    }

    public List<string> Click(string name, float? x = null, float? y = null) =>
        Lines(() => Assert.True(Player.Click(name, x == null ? (Vector2?) null : new Vector2(x.Value, y.Value)), name));

    public List<string> Tap(float x, float y) => Click("TapArea", x, y);

    public List<string> Back() => Lines(() => Player.KeyUp(KeyCode.Escape));

    public List<string> Wait(float seconds) => Lines(() => Player.Run(seconds - 0.5f));

    List<string> Lines(Action action)
    {
        var start = Out.Count;
        action();
        Player.Run(0.5f);
        return Out.Skip(start).ToList();
    }

    /// <summary>Menu, knife screen in the given mode, then the game.</summary>
    public GameRun ToGame(string mode = "Infinity")
    {
        Click("Play");
        Click(mode);
        Click("PlayGame");
        Assert.Equal(2, Player.Scene);
        return this;
    }

    public static bool Shown(string name) => Player.Find(name) != null;
    public static string Text(string name) => Player.Find(name).GetComponent<Text>().text;
    public static string Sprite(string name) => Player.Find(name).GetComponent<Image>().sprite?.name;
    public static string Pref(string key) => PlayerPrefs.GetString(key, null);

    public static double Coins
    {
        get => GlobalObserver.inst.Scores;
        set => GlobalObserver.inst.Scores = value;
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Out, l => l.StartsWith("exception"));
        Directory.Delete(dir, true);
    }
}
