using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh: menu open, preferences empty and only in memory.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        _AdsManager.mShowAds = true;
        Program.Start();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string text, string stackTrace, LogType type) { log.Add(type == LogType.Log ? text : type + ": " + text); }

    public void Dispose() { Application.logMessageReceived -= OnLog; }

    /// <summary>Runs the example's commands; fails on a refused command or a logged error.</summary>
    protected void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            var output = Program.Execute(command);
            Assert.True(output == "" || command.StartsWith("show"), command + ": " + output);
        }
        Assert.DoesNotContain(log, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }
    protected static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    protected static string TextOf(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    /// <summary>Starts a level from the menu and, once it has frozen 0.35 s in, plays past the control selection
    /// and objective panel.</summary>
    protected void PlayLevel(int level = 1)
    {
        if (level > 1) _DataManager.Instance.LevelsUnlocked = level - 1;
        Run("click PlayButton", "click Level" + level, "wait 0.5", "click SteerButton", "click ObjectivePlayButton");
    }
}
