using System;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using P31.ThirdParty.LitJson;

/// <summary>
/// Remote config: defaults from RemoteConfigTech until a download from the config server replaces
/// them. Keys missing from the download keep their defaults.
/// </summary>
public class OGRemote : Singleton<OGRemote>, IOGRemote
{
    public delegate void OnRemoteConfigRefreshedDelegate();

    // A failed download returns soon, so the start goes on with the config it has.
    static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

    bool m_logEnabled;
    string m_sku;
    string m_serverHost;
    DateTime m_lastDownloadDT = DateTime.MinValue;
    RemoteConfig m_config = new RemoteConfig();

    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public void Init(string sku, string serverHost)
    {
        m_sku = sku;
        m_serverHost = serverHost;
    }

    public RemoteConfig Config
    {
        get { return m_config; }
    }

    /// <summary>
    /// Blocking. Asks the server unless the last download is less than
    /// OGRemoteConfigRefreshRateInHours old; true when a new config was loaded.
    /// </summary>
    public bool DownloadLiveConfigIfNeeded()
    {
        if (DateTime.UtcNow - m_lastDownloadDT < TimeSpan.FromHours(m_config.OGRemoteConfigRefreshRateInHours))
        {
            return false;
        }

        string url = string.Format("{0}/{1}/config.json", m_serverHost, m_sku);
        try
        {
            string json = s_client.GetStringAsync(url).GetAwaiter().GetResult();
            m_config = JsonMapper.ToObject<RemoteConfig>(json);
        }
        catch (Exception e)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), e.Message);
            }
            return false;
        }

        m_lastDownloadDT = DateTime.UtcNow;
        if (onRemoteConfigRefreshedDelegate != null)
        {
            onRemoteConfigRefreshedDelegate();
        }
        return true;
    }

    public OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate { get; set; }
}
