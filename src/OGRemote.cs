public class OGRemote : Singleton<OGRemote>, IOGRemote
{
    public delegate void OnRemoteConfigRefreshedDelegate();
    public bool LogEnabled { get; set; }
    public void Init(string sku, string serverHost) { }
    public RemoteConfig Config { get; private set; } = new RemoteConfig();
    public bool DownloadLiveConfigIfNeeded() { return false; }
    public OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate { get; set; }
}
