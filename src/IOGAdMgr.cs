using System.Collections;

/// <summary>
/// Banner, interstitial and video ads over the networks the remote config enables; remove ads turns
/// banner and interstitial off for good.
/// </summary>
public interface IOGAdMgr
{
  bool LogEnabled { get; set; }

  OGAdMgrDelegate OnBannerClick { get; set; }
  OGAdMgrDelegate OnInterstitialShow { get; set; }
  OGAdMgrDelegate OnInterstitialHide { get; set; }
  OGAdMgrDelegate OnVideoShow { get; set; }
  OGAdMgrDelegate OnVideoHide { get; set; }
  OGAdMgrDelegate OnVideoComplete { get; set; }

  void Init(OGAdPosition adPosition);

  bool IsShowingBannerAd { get; }
  void ShowBannerIfConditionsAndTimingOk();
  void HideBanner();
  void RefreshBannerIfNeeded();
  IEnumerator AutoRefreshBannerCoroutine(int intervalInSeconds);

  /// <summary>
  /// Returns whether an interstitial showed.
  /// </summary>
  bool ShowInterstitialIfConditionsAndTimingOk();

  bool HasVideo();
  void ShowVideo();

  void DisableBannerAndInterstitial();
}
