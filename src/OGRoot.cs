/*
 * On Awake, copies OGConstant.IsDebug into the game-log flag and then calls Engine.InitPlugins;
 * the flag is a static field, so every instance shares one value.
 */
using UnityEngine;
using P31;
using static OG;
using P31.ThirdParty.LitJson;

public class OGRoot : Singleton<OGRoot>
{
    #region Control Center Board

    static bool m_enableGameLogs = false;
    public bool EnableGameLogs
    {
        get
        {
            return m_enableGameLogs;
        }
        set
        {
            m_enableGameLogs = value;
        }
    }
    #endregion

    void Awake()
    {
        EnableGameLogs = OGConstant.IsDebug;
        Engine.InitPlugins();
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) { // OnPause
        }
        else { // OnResume
        }
    }
}
