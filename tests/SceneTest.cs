using System;
using System.IO;
using EngineHost;
using UnityEngine;

// Each test starts on an empty scene with its own save folder.
public abstract class SceneTest : IDisposable
{
    protected readonly string m_dataPath = Path.Combine(Path.GetTempPath(), "bike-test-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Directory.CreateDirectory(m_dataPath);
        Application.persistentDataPath = m_dataPath;
        Restart();
    }

    // The app starts again: a new empty scene, the same save folder.
    protected static void Restart()
    {
        Loop.Clear();
        Android.Phone.Calls.Clear();
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Loop.Clear();
        Directory.Delete(m_dataPath, true);
    }
}
