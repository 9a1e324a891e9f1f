using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install, with its prefs in its own folder, and builds only the
/// objects its job looks up.
/// </summary>
public abstract class Play
{
    private readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", GetType().Name));
        Host.Reset();
    }

    /// <summary>
    /// Finds or makes the object at a path of names such as "Canvas/PopUps/PopUpTimeUp".
    /// </summary>
    protected GameObject Obj(string path)
    {
        if (made.TryGetValue(path, out GameObject go) && go != null)
            return go;
        int slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash > 0)
            go.transform.SetParent(Obj(path.Substring(0, slash)).transform);
        return made[path] = go;
    }

    protected T Add<T>(string path) where T : Component, new()
    {
        return Obj(path).AddComponent<T>();
    }
}
