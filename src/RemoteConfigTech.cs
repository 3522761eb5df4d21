/*
 * Holds one set of tunable settings as public instance fields, each with a built-in default:
 * refresh rate, A/B test version, prompt and ad timings and order, attribution and social ids,
 * upgrade versions and demo-game switches. Sku and the version strings are copied from
 * OGConstantTech when an instance is created, so they start equal to the compiled-in values.
 */
using UnityEngine;
using P31.ThirdParty.LitJson;

public class RemoteConfigTech 
{
    // general
    public int ConfigVersion;
    public string Sku = OGConstantTech.Sku;
    public string ConfigSource = "local";
    /// <summary>
    /// Starts as the compiled iOS version; InReview below never reads it.
    /// </summary>
    public string CurrentInReviewIOSAppVersion = OGConstantTech.IOSAppVersion;
    public int OGRemoteConfigRefreshRateInHours = 4;

    // AB Testing
    public string OGAnalyticsABTestVersion = "v01";

    // Cross Sell
    public string OGCrossSellShowTimingString = "{120,120,-1}";
    public int OGCrossSellDownloadConfigOnlyAfterXHours = 4;
    
    // Rate Us
    public string OGRateUsShowTimingString = "{1800,900,900,3600,-1}";
    /// <summary>
    /// These two fields have no initializer, so they start at 0 and 0f, as ConfigVersion does.
    /// </summary>
    public int OGRateUsIncentPromptMinimumHighscore;
    public float OGRateUsIncentPromptMinimumHighScorePercent;
    public int OGRateUsMaxNumOfFeedbackPrompt = 1;
    public int OGRateUsIncentCoins = 200;

    // Ad Mgr
    public string OGAdMgrAdEnableString = "{OGAdAdmob,OGAdChartboost}";

    public string OGAdMgrBannerShowTimingString = "{60,0,-1}";
    public string OGAdMgrBannerOrderString = "{OGAdAdmob,OGAdMm}";
    public int OGAdMgrBannerAutoRefreshIntervalInSeconds = 45;

    public string OGAdMgrInterstitialShowTimingString = "{180,90,-1}";
    public string OGAdMgrInterstitialOrderString = "{OGAdAdmob,OGAdChartboost}";

    public string OGAdMgrVideoOrderString = "{}";
    public int OGAdMgrVideoAdIncentCoins = 20;

    // OGMatHelper
    public string OGMatAdvertiserIdIOS      = "YOUR_MAT_ADVERTISER_ID_IOS";
    public string OGMatConversionKeyIOS     = "YOUR_MAT_CONVERSION_KEY_IOS";
    public string OGMatAdvertiserIdAndroid  = "YOUR_MAT_ADVERTISER_ID_ANDROID";
    public string OGMatConversionKeyAndroid = "YOUR_MAT_CONVERSION_KEY_ANDROID";

    // OGFacebookHelper
    public int OGFacebookRequestMeGapInHours = 4;
    public int OGFacebookNumOfFriendsRequest = 2000;
    public int OGFacebookNumOfAppRequest = 100;

    // Upgrader 
    public string OGUpgradeIOSLatestAppVersion = OGConstantTech.IOSAppVersion;
    public string OGUpgradeAndroidLatestAppVersion = OGConstantTech.AndroidAppVersion;
    public string OGUpgradeIOSCompulsoryUpgradeAppVersion = "{}";
    public string OGUpgradeAndroidCompulsoryUpgradeAppVersion = "{}";

    // OGGeoipHelper
    public string OGGeoipUserId     = string.Empty;
    public string OGGeoipLicenseKey = string.Empty;

    // InAppDemoGame
    public int InAppDemoGameEnable = 0;
    public int InAppDemoGameProbalility = 0;
    public string InAppDemoGameCountry = "{}";

    /// <summary>
    /// Always returns false and reads no field of the instance.
    /// </summary>
    public bool InReview {
        get {
            return false; 
        }
    }
}
