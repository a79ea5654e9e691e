// Each test starts from a fresh world: no objects, time at zero, no input, an empty prefs folder,
// and the game's and plugins' static state back to its initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
        Host.Reset();
        if (pristine == null) pristine = Snapshot();
        foreach (var saved in pristine) Restore(saved.Key, saved.Value);
    }

    static Dictionary<FieldInfo, object> pristine;

    // The static fields of the game and plugins as they were before any test ran (lists and arrays by value).
    static Dictionary<FieldInfo, object> Snapshot()
    {
        var saved = new Dictionary<FieldInfo, object>();
        foreach (Type type in new[] { typeof(GameManager).Assembly, typeof(Billing.InAppBilling).Assembly }
            .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral) saved[f] = Copy(f.GetValue(null));
        }
        return saved;
    }

    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value is IList) return ((IList)value).Cast<object>().ToList();
        return value;
    }

    static void Restore(FieldInfo f, object saved)
    {
        object current = f.GetValue(null);
        if (f.IsInitOnly && saved is Array) Array.Copy((Array)saved, (Array)current, ((Array)saved).Length);
        else if (current is IList && !(current is Array))
        {
            ((IList)current).Clear();
            foreach (object item in (List<object>)saved) ((IList)current).Add(item);
        }
        else if (!f.IsInitOnly) f.SetValue(null, Copy(saved));
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
    }

    // A GameObject with the given components, woken (Awake, OnEnable) only after `set` has filled their fields.
    protected static GameObject Make(string name, Action<GameObject> set, params Type[] components)
    {
        GameObject go = null;
        Host.Build(() =>
        {
            go = new GameObject(name);
            foreach (Type t in components) go.AddComponent(t);
            set?.Invoke(go);
        });
        return go;
    }
}
