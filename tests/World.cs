/*
 * Gives each test a fresh game. The constructor resets the engine, clears PlayerPrefs, collects
 * every log line into Printed and boots the host. Dispose fails the test if the engine recorded
 * errors or any logged line starts with "error:".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh first launch of the game in the host, driven by the host's own commands.</summary>
public abstract class World : IDisposable
{
    protected readonly List<string> Printed = new List<string>();

    protected World()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        // This is set before Boot, so boot messages are captured.
        Engine.Log = Printed.Add;
        Host.Boot();
    }

    protected void Do(params string[] lines) { foreach (string l in lines) Host.Do(l); }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    protected static GameObject Obj(string name) { return GameObject.Find(name); }
    protected bool Said(string text) { return Printed.Any(l => l.Contains(text)); }

    /// <summary>Boot, then open the menu.</summary>
    protected Splash Menu()
    {
        Do("wait 0.5");
        return Find<Splash>();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Assert.DoesNotContain(Printed, l => l.StartsWith("error:"));
    }
}
