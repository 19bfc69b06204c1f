using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as example/ does, in a clean world with its own data folder and seed, and fails
/// the test if a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    private readonly List<string> m_exceptions = new List<string>();
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    private Host m_host;

    protected GameTest()
    {
        Application.logMessageReceived += OnLog;
    }

    private void OnLog(string text, string stackTrace, LogType type)
    {
        Log.Add(text);
        if (type == LogType.Exception)
        {
            m_exceptions.Add(text);
        }
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Directory.Delete(DataPath, true);
        Assert.Empty(m_exceptions);
    }

    protected void Start(string account = null, bool hasAds = true, double reward = 3)
    {
        m_host = Host.Start(new HostOptions { DataPath = DataPath, Seed = 7, Account = account, HasAds = hasAds, RewardAmount = reward });
    }

    /// <summary>
    /// Host commands, one after another; returns what the last one said.
    /// </summary>
    protected string Run(params string[] commands)
    {
        string said = null;
        foreach (string command in commands)
        {
            said = m_host.Run(command);
        }
        return said;
    }

    /// <summary>
    /// From the menu into a running level.
    /// </summary>
    protected void Play()
    {
        Run("click Play", "wait 3.5");
    }

    protected static GameManager Game
    {
        get { return GameManager.Instance; }
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponentInChildren<Text>().text;
    }

    protected static Button ButtonOf(string name)
    {
        return Find(name).GetComponent<Button>();
    }

    protected static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag(Tags.PLAYER_TAG); }
    }

    protected int Count(string logPart)
    {
        return Log.FindAll(line => line.Contains(logPart)).Count;
    }
}
