using UnityEngine;


/// <summary>
/// Banner, interstitial and video callbacks share five events each, and only video adds a
/// reward-on-completion event.
/// </summary>
public enum OGAdCallback
{
  OnBannerAdLoaded,
  OnBannerAdFailedToLoad,
  OnBannerAdOpened,
  OnBannerAdClosed,
  OnBannerAdLeftApplication,

  OnInterstitialAdLoaded,
  OnInterstitialAdFailedToLoad,
  OnInterstitialAdOpened,
  OnInterstitialAdClosed,
  OnInterstitialAdLeftApplication,

  OnVideoAdLoaded,
  OnVideoAdFailedToLoad,
  OnVideoAdOpened,
  OnVideoAdClosed,
  OnVideoAdLeftApplication,
  OnVideoAdCompleteWithReward,

};

/// <summary>
/// The ad networks the manager can be set to use.
/// </summary>
public enum OGAdName
{
  OGAdAdmob,
  OGAdMm,
  OGAdChartboost,
  OGAdUnity,
};

/// <summary>
/// Positions are named as they appear on screen, and this enum has different names from the Admob
/// AdPosition.
/// </summary>
public enum OGAdPosition
{
  /// <summary> Banner ad is placed at top-center of screen. </summary>
  TopCentered,

  /// <summary> Banner ad is placed at top-left of screen. </summary>
  TopLeft,

  /// <summary> Banner ad is placed at top-right of screen. </summary>
  TopRight,

  /// <summary> Banner ad is placed at bottom-center of screen. </summary>
  BottomCentered,

  /// <summary> Banner ad is placed at bottom-left of screen. </summary>
  BottomLeft,

  /// <summary> Banner ad is placed at bottom-right of screen. </summary>
  BottomRight
};

public delegate void OGAdMgrDelegate();
