// Helpers: the game started through host/'s scene on a fresh data folder, its output captured.
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static StringWriter Output;

    /// <summary>Starts the game on a new data folder, with the options set as given.</summary>
    public static Options Start(Action<Options> set = null)
    {
        var o = new Options { data = Path.Combine(Path.GetTempPath(), "treehouse-" + Guid.NewGuid().ToString("N")) };
        if (set != null) set(o);
        Restart(o);
        return o;
    }

    public static void Restart(Options o)
    {
        Output = new StringWriter();
        Console.SetOut(Output);
        UnityEngine.Random.InitState(1);
        Phone.Start(o);
    }

    /// <summary>Starts the game after the opening, with these saved values, as a later launch finds them.</summary>
    public static Options StartWith(Action<Options> set, params (string key, int value)[] saved)
    {
        Options o = Start(set);
        PlayerPrefs.SetInt(".INITGAME", 1);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        Restart(o);
        Phone.Run(0.5f);
        return o;
    }

    public static Options StartWith(params (string key, int value)[] saved) { return StartWith(null, saved); }

    public static T Get<T>(string name) where T : class
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, name + " is not on the screen");
        return go.GetComponent<T>();
    }

    public static S2Manager Scene { get { return Get<S2Manager>("scene2(Clone)"); } }

    public static bool Shown(string name) { return GameObject.Find(name) != null; }

    /// <summary>Runs frames until the condition holds, at most that many game seconds.</summary>
    public static void Until(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += Phone.FrameStep) Phone.Frame();
        Assert.True(done(), "not reached in " + seconds + " s");
    }
}
