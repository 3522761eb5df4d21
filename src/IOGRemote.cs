/// <summary>
/// Remote configuration contract; DownloadLiveConfigIfNeeded blocks its caller, and a delegate
/// reports refreshes.
/// </summary>
public interface IOGRemote
{
  bool LogEnabled { get; set; }

  void Init(string sku, string serverHost);

  RemoteConfig Config { get; }

  // blocking
  bool DownloadLiveConfigIfNeeded();

  // delegates
  OGRemote.OnRemoteConfigRefreshedDelegate onRemoteConfigRefreshedDelegate { get; set; }
}
