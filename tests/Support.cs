using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine (scene, time, PlayerPrefs, saved files) and from the game's
/// statics as the game starts with them.
/// </summary>
public abstract class EngineTest : IDisposable
{
    static List<KeyValuePair<FieldInfo, object>> initialStatics;

    protected EngineTest()
    {
        Engine.Reset();
        RestoreStatics();
        Scenes.RegisterGamePlay();
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    static void RestoreStatics()
    {
        if (initialStatics == null)
        {
            initialStatics = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(GameConstants).Assembly.GetTypes())
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly)
                    {
                        initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
        {
            pair.Key.SetValue(null, Copy(pair.Value));
        }
    }

    static object Copy(object value)
    {
        if (value is Array)
        {
            return ((Array)value).Clone();
        }
        if (value is ArrayList)
        {
            return ((ArrayList)value).Clone();
        }
        return value;
    }

    /// <summary>The live objects in the scene with this name (a script's clone is named path + "(Clone)").</summary>
    protected static List<GameObject> Named(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject go in Engine.AllObjects())
        {
            if (go.name == name)
            {
                found.Add(go);
            }
        }
        return found;
    }

    /// <summary>The GamePlay scene after the HUD has looked up the fighters (0.1 s into the level).</summary>
    protected static RingScene Ring()
    {
        RingScene ring = Scenes.BuildRing();
        Engine.Run(0.2f);
        return ring;
    }
}
