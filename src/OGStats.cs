/*
 * Nothing counts until Init is called; from then each Update adds the unscaled frame time to a
 * fractional timer and drains it one second at a time. Each drained second bumps the in-memory
 * session counter and the saved app counter, writes the model to disk, and then calls the second
 * listener and, on whole minutes, the minute listener. Session time starts at zero each run, while
 * app time carries on from the datastore model.
 */
using UnityEngine;

/// <summary>
/// Counts whole seconds of unscaled time once Init runs, so pausing the game (timeScale 0) or
/// speeding it up does not change app or session time. App time is saved every second.
/// </summary>
public class OGStats : Singleton<OGStats>, IOGStats
{
    public delegate void OnEverySecondDelegate(int appTimeInSeconds);
    public delegate void OnEveryMinuteDelegate(int appTimeInMinutes);

    bool m_logEnabled;
    bool m_isInit;
    int m_sessionTimeInSeconds;
    float m_secondTimer;
    OGStatsDb m_db;

    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public void Init()
    {
        m_isInit = true;
    }

    public OGStatsDb db
    {
        get
        {
            if (m_db == null)
            {
                // Fetched from the datastore on first use and kept, so every later read and
                // increment works on that same object.
                m_db = OG.Datastore.GetModel<OGStatsDb>();
            }
            return m_db;
        }
    }

    public void PrintStats()
    {
        Debug.LogFormat("[{0}] App Time: {1}s, Session Time: {2}s", GetType().Name, AppTimeInSeconds, SessionTimeInSeconds);
    }

    public int AppTimeInSeconds { get { return db.appTimeInSeconds; } }
    public int AppTimeInMinutes { get { return AppTimeInSeconds / 60; } }
    public int SessionTimeInSeconds { get { return m_sessionTimeInSeconds; } }
    public int SessionTimeInMinutes { get { return m_sessionTimeInSeconds / 60; } }

    public OnEverySecondDelegate onEverySecondDelegate { get; set; }
    public OnEveryMinuteDelegate onEveryMinuteDelegate { get; set; }

    void Update()
    {
        if (!m_isInit)
        {
            return;
        }

        // A long frame gives several ticks in one Update: 2.5 s of unscaled time runs the loop
        // twice and leaves 0.5 s for the next frame.
        m_secondTimer += Time.unscaledDeltaTime;
        while (m_secondTimer >= 1f)
        {
            m_secondTimer -= 1f;
            m_sessionTimeInSeconds++;
            db.appTimeInSeconds++;
            OG.Datastore.SaveModelToDisk<OGStatsDb>();

            if (onEverySecondDelegate != null)
            {
                onEverySecondDelegate(AppTimeInSeconds);
            }
            // The test uses total app time, not session time: going from 119 to 120 calls the
            // listener with 2, even if the session began at 100.
            if (AppTimeInSeconds % 60 == 0 && onEveryMinuteDelegate != null)
            {
                onEveryMinuteDelegate(AppTimeInMinutes);
            }
        }
    }
}
