using System;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shared enums; their order matters wherever a value is stored as an integer.
/// </summary>
public enum LABEL_FONT
{
    PRIMARY,
    SECONDARY
}
public enum LABEL_SIZE
{
    SMALL,
    MEDIUM,
    LARGE
}
public enum OBJECTANIMATOR_TYPE
{
    FLYFROMTOP,
    FLYFROMBOTTOM,
    LOOP_SCALEUPDOWN,
    LOOP_ALPHAINOUT,
    ALPHAIN,
    SCALEIN,
    NONE
}
/// <summary>
/// RANDOM and CONTROLLEDRANDOM come first, and CUSTOM marks a value supplied by hand.
/// </summary>
public enum RCHUNKOBSTACLE_HEIGHT
{
    RANDOM,
    CONTROLLEDRANDOM,
    SUPERLOW,
    LOW,
    MID,
    HIGH,
    CUSTOM
}
public enum RPLATFORM_TYPE
{
    RANDOM,
    POLE,
    GAP,
    CURVE,
    TILT,
    ROTATE,
    BOX
}
public enum RCHUNKOBSTACLE_DISTANCE
{
    RANDOM,
    CONTROLLEDRANDOM,
    NEAR,
    MED,
    FAR,
    CUSTOM
}
/// <summary>
/// Unlike the other obstacle enums, RANDOM comes last here, so ROT_0 has the value 0.
/// </summary>
public enum RCHUNKOBSTACLE_ROTATION
{
    ROT_0,
    ROT_15,
    ROT_30,
    ROT_45,
    ROT_60,
    CUSTOM,
    RANDOM
}
public enum RCHUNKOBSTACLE_SIZE
{
    RANDOM,
    CONTROLLEDRANDOM,
    SUPERSMALL,
    SMALL,
    MEDIUM,
    BIG,
    CUSTOM
}
/// <summary>
/// Game states in their usual order, from splash screen to death.
/// </summary>
public enum RGAME_STATE
{
    SPLASH,
    HOME,
    START,
    IDLE,
    ACCELERATE,
    STOP,
    ONAIR,
    DYING,
    DIE,
    INACTIVE
}
/// <summary>
/// The lane types are not in lane-count order, so do not compare them numerically.
/// </summary>
public enum LaneType
{
    MAIN_ROAD,
    TWO_LANE,
    THREE_LANE,
    ONE_LANE,
    TRAIN,
    FIVE_LANE,
    WATER,
    PEDESTRIAN,
    HIGHWAY
}
/// <summary>
/// The three values track a picture download from new to downloading to available.
/// </summary>
public enum PictureStatus
{
    New,
    Downloading,
    Available
}
public enum SORTING_LAYER
{
    DEFAULT,
    UI,
    POPUP,
    NOTIFICATION
}
internal enum ScrollStates
{
    IDLE,
    START,
    ONGOING,
    DONE
}
namespace CUDLR
{
    /// <summary>
    /// A console command held together with its arguments until it is run.
    /// </summary>
    struct QueuedCommand
    {
        public CommandAttribute command;
        public string[] args;
    }
}
namespace OGPush_SimpleJSON
{
    /// <summary>
    /// The numeric tags start at 1 and mark value types in binary JSON, so existing values must not
    /// be renumbered.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7
    }
}
namespace SimpleJSON
{
    /// <summary>
    /// This duplicates the tags above in a separate namespace, so the two sets must stay in step.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7
    }
}
namespace GameAnalyticsSDK
{
    #region Open Game - Analytics
    public enum GAPlatform
    {
        None,
        iOS,
        Android
    }
    public enum GAPlatformSignUp
    {
        iOS,
        Android
    }
    #endregion
}
namespace GoogleMobileAds.Api
{
    #region Open Game - Admob
    /// <summary>
    /// Purchase hooks for ads, and the Android public key is used to check purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
        string AndroidPublicKey { get; }
    }
    // Result class passed back along with an IInAppPurchase.
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// A purchase stays in the billing queue until this is called.
        /// </summary>
        void FinishPurchase();  // Mark the purchase as complete; calling GIAB API function to remove it from queue
        string ProductId { get; }   // The product ID associated with the purchase.
    }
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
    /// <summary>
    /// Sex constant makes it possible to specify what gender device user is.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown user.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male user.
        /// </summary>
        Male,

        /// <summary>
        /// Female user.
        /// </summary>
        Female
    };
    #endregion
}
namespace GoogleMobileAds.Common
{
    #region Open Game - Admob
    internal interface IGoogleMobileAdsBannerClient
    {
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
    // Defines an ad listener used to receive events from the native Google Mobile
    // Ads SDK.
    internal interface IAdListener
    {
        void FireAdLoaded();

        void FireAdFailedToLoad(string message);

        void FireAdOpened();

        void FireAdClosing();

        void FireAdClosed();

        void FireAdLeftApplication();
    }
    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool FireIsValidPurchase(string sku);
    }
    /// <summary>
    /// Call LoadAd first and check IsLoaded before showing an interstitial.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
    #endregion
}
namespace NativeDialogModes
{
    ///< These are all the possible modes that the dialog can be in.
    ///< Note: When Fast App Switching Share Dialog is choosen the shareDialog will decide if it was possible and use WebView when it wasn't.
    public enum eModes
    {
        ///< Uses the InAppBrowser dialog (aka. UIWebView for iOS 5.0 and up and WebView for Android)
        WEBVIEW_DIALOG_MODE,

        ///< Uses the built-in Share Dialog - https://developers.facebook.com/docs/sharing/ios#1a
        FAST_APP_SWITCH_SHARE_DIALOG
    };
}
namespace UnityEngine.Advertisements
{
    /// <summary>
    /// Only Finished means the ad was watched to the end.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
