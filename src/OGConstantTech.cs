/*
 * Holds the game's fixed settings as static fields: platform identifiers and versions, store and
 * share texts, analytics keys and buckets, rating and upgrade prompt texts, ad and social network
 * ids, and the iOS framework and library lists. Several fields are built from fields declared
 * above them. C# runs static initializers top to bottom, so a field that reads another field
 * declared below it would see null or zero. RemoteConfigTech copies Sku and the app versions from
 * here as its defaults. Only isPortrait and DefineFlagsOGSampleGame are not readonly, so they can
 * be reassigned at runtime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using P31;

public class OGConstantTech
{
	// General 
    public static readonly string OGServerHostName = "http://config-server.example";
    /// <summary>
    /// Feeds BundleId, DeepLinkScheme and RemoteConfigTech.Sku, so changing this one value renames
    /// all three.
    /// </summary>
    public static readonly string Sku = "riskyrider";
    /// <summary>
    /// Static initializers run in declaration order, so Sku must stay above this line. Gives
    /// "com.rentelor.riskyrider".
    /// </summary>
    public static readonly string BundleId = "com.rentelor." + Sku;

    /// <summary>
    /// Same prefix without dots, giving "comrentelorriskyrider".
    /// </summary>
    public static readonly string DeepLinkScheme = "comrentelor" + Sku;

    // IOS
    public static readonly string IOSAppVersion = "2.0";
    public static readonly int IOSBuildNumber = 9;
    /// <summary>
    /// Spliced into both iTunes links further down, so it must stay above them to be assigned
    /// before they are built.
    /// </summary>
    public static readonly string IOSAppId = "YOUR_IOS_APP_ID";

    // Android
    public static readonly string AndroidAppVersion = "2.0";
    public static readonly int AndroidBuildNumber = 9;

    /// <summary>
    /// Reuses BundleId instead of its own literal, so the Android package name and both Play links
    /// always agree; it must stay below BundleId.
    /// </summary>
    public static readonly string AndroidPackageName = BundleId;

    public static readonly string AppShortNameOnDevice = "Motor Hero!";
    /// <summary>
    /// Device label and store title are separate fields, although both hold the same text.
    /// </summary>
    public static readonly string AppStoreTitle = "Motor Hero!";

    /// <summary>
    /// At 60 frames per second, one frame lasts about 16.7 ms.
    /// </summary>
    public static readonly int GameFps = 60;


    /// <summary>
    /// Both generic version fields follow the Android pair, so editing only IOSAppVersion or
    /// IOSBuildNumber leaves AppVersion and BuildNumber unchanged.
    /// </summary>
    public static readonly string AppVersion = AndroidAppVersion;
    public static readonly int BuildNumber = AndroidBuildNumber;
    /// <summary>
    /// A plain static rather than readonly, so any code can flip the orientation flag at runtime;
    /// it starts true.
    /// </summary>
    public static bool isPortrait = true;
    // for URL 
    public static readonly string ItunesLinkForWeb = "https://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";
    public static readonly string ItunesLinkForIOSDevice = "itms-apps://itunes.apple.com/us/app/id" + IOSAppId + "?mt=8";

    /// <summary>
    /// The web and device Play links both append BundleId as the id query value.
    /// </summary>
    public static readonly string GooglePlayLinkForWeb = "https://play.google.com/store/apps/details?id=" + BundleId;
    public static readonly string GooglePlayLinkForAndroidDevice = "market://details?id=" + BundleId;



    #region Native SNS


    public static readonly int LatestGameDbSchemaVersion = 2;

    public static readonly string OGNativeShareMessage = "Wanna see my crazy stunts? I got {0} points in #MotorHero! #RentelorStudio #ios #android";
    public static readonly string OGNativeShareUrl = "http://share.example/app";

    /// <summary>
    /// Four keys: a game key and a secret key for each of iOS and Android.
    /// </summary>
    public static readonly string OGAnalyticsGameKeyIOS = "YOUR_ANALYTICS_GAME_KEY_IOS";
    public static readonly string OGAnalyticsSecretKeyIOS = "YOUR_ANALYTICS_SECRET_KEY_IOS";
    public static readonly string OGAnalyticsGameKeyAndroid = "YOUR_ANALYTICS_GAME_KEY_ANDROID";
    public static readonly string OGAnalyticsSecretKeyAndroid = "YOUR_ANALYTICS_SECRET_KEY_ANDROID";

    /// <summary>
    /// Four currency names; the item type list below has six entries.
    /// </summary>
    public static readonly string[] OGAnalyticsResourceCurrencies = new string[] { "Coin" , 
                                                                                   "Character" ,
                                                                                   "CrossSellApp" ,
                                                                                   "Minute" };
    public static readonly string[] OGAnalyticsResourceItemTypes = new string[] { "CoinEarn" , 
                                                                                  "CoinSpent" , 
                                                                                  "CharacterBuy" , 
                                                                                  "CharacterReward" , 
                                                                                  "AppCrossed" ,
                                                                                  "AppTimeInMins" };
    /// <summary>
    /// Fifteen ascending minute marks from 1 to 1200, where 1200 minutes is 20 hours; a 7-minute
    /// session, for example, falls between the 5 and 10 marks.
    /// </summary>
    public static readonly List<int> OGAnalyticsTuningIntervalsInMinutes = new List<int> { 1 , 
                                                                                           3 , 
                                                                                           5 , 
                                                                                           10 , 
                                                                                           15 , 
                                                                                           20 ,
                                                                                           25 ,
                                                                                           30 ,
                                                                                           60 , 
                                                                                           120 , 
                                                                                           180 , 
                                                                                           240 , 
                                                                                           300 , 
                                                                                           600, 
                                                                                           1200 };

    /// <summary>
    /// Twenty labels, v01 to v20, zero-padded so they also sort correctly as text;
    /// RemoteConfigTech.OGAnalyticsABTestVersion defaults to the first one, v01.
    /// </summary>
    public static readonly string[] OGAnalyticsCustomDimension01 = new string[] { "v01","v02","v03","v04","v05",
        "v06","v07","v08","v09","v10","v11","v12","v13","v14","v15","v16","v17","v18","v19","v20"};

    public static readonly string OGAnalyticsLevelUnit = "Pole";
    /// <summary>
    /// Thirteen ascending counts: steps of 5 up to 50, then steps of 50 up to 200.
    /// </summary>
    public static readonly int[] OGAnalyticsEndlessLevelIntervals = new int[] { 5,10,15,20,25,30,35,40,45,50,100,150,200 };


    // Ask Promopt
    public static readonly string AskTitle   = "Love This Game?";
    public static readonly string AskMessage = "Rate us, please?  :)";

    // Thank Prompt
    public static readonly string ThankTitle   = "Greatly Appreciated!";
    public static readonly string ThankMessage = "Thank you for your kind rating!";

    // Ask Promopt with Incentive
    public static readonly string AskTitleIncent   = "One Time Offer";
    /// <summary>
    /// {0} takes the coin count, so formatting with 200 gives "get 200 FREE coins"; the two
    /// newlines leave a blank line before the closing sentence.
    /// </summary>
    public static readonly string AskMessageIncent = "Rate Us 5★ and get {0} FREE coins instantly!\n\nOffer limited to this prompt only";

    // Thank Prompt with Incentive
    public static readonly string ThankTitleIncent   = "{0} Free Coins";
    /// <summary>
    /// The title and the message each carry their own {0}, so both must be formatted with the same
    /// count to match.
    /// </summary>
    public static readonly string ThankMessageIncent = "Thank you for your kind rating! We have added {0} free coins for you.";

    // Feedback prompt prefill message
    public static readonly string FeedbackPrefillMessage = "This game should've ...";

    // IAP
    // http://developer.android.com/google/play/billing/billing_admin.html#getkey
    public static readonly string OGIapAndroidInAppBillingBase64EncodedRSAPublicKey = "YOUR_ANDROID_IN_APP_BILLING_PUBLIC_KEY";

    // Facebook for Unity plugin
    public static readonly string FacebookAppID = "YOUR_FACEBOOK_APP_ID";
    /// <summary>
    /// A literal, not built from Sku the way DeepLinkScheme is.
    /// </summary>
    public static readonly string FacebookAppNamespace = "comrentelorsample";

    public static readonly string FacebookGiftObjectId = "YOUR_FACEBOOK_GIFT_OBJECT_ID";

    public static readonly string FacebookUnlockActionType = "unlock";
    public static readonly string FacebookCharacterObjectType = "character";
    public static readonly string FacebookCharacterObjectId = "YOUR_FACEBOOK_CHARACTER_OBJECT_ID";

    // IMPORTANT: Advertisment Control @ Android / IOS 
    // https://app.chartboost.com/apps/all
    public static readonly int InterstitialFailReloadTimeIntervalInSecs = 40;
    /// <summary>
    /// The same 40-second wait as the interstitial retry interval above, measured in seconds.
    /// </summary>
    public static readonly int VideoFailReloadTimeIntervalInSecs        = 40;
    /// <summary>
    /// Ids come in iOS and Android pairs for each network, and the Google Analytics tracking ids
    /// sit among the ad ids.
    /// </summary>
    public static readonly string AdmobIOSBannerId                      = "YOUR_ADMOB_IOS_BANNER_ID";
    public static readonly string AdmobIOSInterstitialId                = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";
    public static readonly string OGGoogleAnalyticsIOSTrackingID        = "YOUR_GOOGLE_ANALYTICS_IOS_TRACKING_ID";
    public static readonly string AdmobAndroidBannerId                  = "YOUR_ADMOB_ANDROID_BANNER_ID";
    public static readonly string AdmobAndroidInterstitialId            = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";
    public static readonly string OGGoogleAnalyticsAndroidTrackingID    = "YOUR_GOOGLE_ANALYTICS_ANDROID_TRACKING_ID";
    public static readonly string ChartboostIOSAppId                    = "YOUR_CHARTBOOST_IOS_APP_ID";
    public static readonly string ChartboostIOSSignature                = "YOUR_CHARTBOOST_IOS_SIGNATURE";
    public static readonly string ChartboostAndroidAppId                = "YOUR_CHARTBOOST_ANDROID_APP_ID";
    public static readonly string ChartboostAndroidSignature            = "YOUR_CHARTBOOST_ANDROID_SIGNATURE";
    public static readonly string OGAdUnityIOSVideoId                   = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public static readonly string OGAdUnityAndroidVideoId               = "YOUR_UNITY_ADS_ANDROID_GAME_ID";


    // Upgrader
    public static readonly string OptionUpgradeTitle  = "New Version Available";
    public static readonly string OptionUpgradeMessage = "A new version is available for download. Update now?";
    public static readonly string OptionUpgradePositiveButton = "Go to Store";
    /// <summary>
    /// Only the optional prompt has a negative button; the compulsory prompt below defines just a
    /// positive one.
    /// </summary>
    public static readonly string OptionUpgradeNegativeButton = "No";

    /// <summary>
    /// Shares its title and button text with the optional prompt but has its own message.
    /// </summary>
    public static readonly string CompulsoryUpgradeTitle               = "New Version Available";
    public static readonly string CompulsoryUpgradeMessage             = "There is a new version available. Please update from app store.";
    public static readonly string CompulsoryUpgradePositiveButton      = "Go to Store";


    /// <summary>
    /// Every piece begins with a comma, so the joined text also starts with one, and splitting it
    /// on ',' yields empty items alongside the framework names.
    /// </summary>
    public static readonly string OGPostprocessFrameworks =
        ",AdSupport.framework" +
        ",AudioToolbox.framework" +
        ",AVFoundation.framework" +
        ",CoreLocation.framework" +
        ",CoreTelephony.framework" +
        ",EventKit.framework" +
        ",EventKitUI.framework" +
        ",MediaPlayer.framework" +
        ",MessageUI.framework" +
        ",Security.framework" +
        ",Social.framework" +
        ",StoreKit.framework" +
        ",SystemConfiguration.framework" +
        ",AdSupport.framework" +
        ",AudioToolbox.framework" +
        ",AVFoundation.framework" +
        ",CoreBluetooth.framework" +
        ",CoreGraphics.framework" +
        ",CoreLocation.framework" +
        ",CoreTelephony.framework" +
        ",EventKit.framework" +
        ",EventKitUI.framework" +
        ",Foundation.framework" +
        ",MediaPlayer.framework" +
        ",MessageUI.framework" +
        ",StoreKit.framework" +
        ",SystemConfiguration.framework" +
        ",UIKit.framework" +
        ",,AdSupport.framework" +
        ",StoreKit.framework" +
        ",CoreTelephony.framework" +
        ",AdSupport.framework" +
        ",CoreData.framework" +
        ",SystemConfiguration.framework";

    /// <summary>
    /// Uses the same leading-comma, comma-separated layout as OGPostprocessFrameworks, but lists
    /// .dylib libraries.
    /// </summary>
    public static readonly string OGPostprocessLibs = ",libsqlite3.0.dylib,libz.dylib,libxml2.dylib,libz.dylib,libsqlite3.dylib";



    #endregion



    #region SKU @ IDE warnning


    /// <summary>
    /// Not readonly, so it can be reassigned at runtime; it starts as string.Empty.
    /// </summary>
    public static string DefineFlagsOGSampleGame = string.Empty;

    #endregion
}
