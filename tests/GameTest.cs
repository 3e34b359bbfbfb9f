using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Assets.Scripts.Select;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a fresh start has it, with empty PlayerPrefs, and plays commands through
/// the host's scenes. A test fails when any exception was printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        CanvasController.isGameOverOrNext = false;
        SelectController.levelSelect = 0;
        typeof(Menu).GetField("audioMenuKept", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        typeof(EnemyControl).GetField("indexLayerDie", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        UnityEngine.Random.InitState(1);
        Host.Start(null);
    }

    public void Dispose()
    {
        Assert.True(Engine.exceptions.Count == 0, output.ToString());
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    /// <summary>Loads scene 3 on that zero-based level, as the level select does.</summary>
    protected static void PlayLevel(int level)
    {
        SelectController.levelSelect = level;
        Engine.Load(3);
    }

    protected static void Attack(int times)
    {
        for (int i = 0; i < times; i++)
            Run("touch Player Attack");
    }

    /// <summary>Two hits, with the end of being hit between, then the death animation's events.</summary>
    protected static void Kill(string zombie)
    {
        Run("click Hit", "touch Player " + zombie, "call " + zombie + " TriggerCanAttack", "touch Player " + zombie,
            "call " + zombie + " TriggerStartDie", "call " + zombie + " TriggerDie", "call Player EndHit");
    }

    protected static List<GameObject> Zombies()
    {
        List<GameObject> zombies = new List<GameObject>();
        foreach (Transform child in Find("_Dynamic").GetComponentsInChildren<Transform>())
            if (child.tag == "Enemy")
                zombies.Add(child.gameObject);
        return zombies;
    }

    protected static GameObject Find(string name) { return Host.Find(name); }

    protected static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

    protected static string Text(string name) { return Get<Text>(name).text; }

    protected static bool Shown(string name) { return Host.Find(name) != null; }

    protected static string Sprite(string name) { return Get<Image>(name).sprite.name; }

    protected static AudioSource Music(KindMusic kind) { return Find("MusicController").GetComponents<AudioSource>()[(int)kind]; }

    protected static float Health() { return Get<CanvasController>("GameController").MinusBlood(0); }
}
