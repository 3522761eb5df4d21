/*
 * Tests the game's native-plugin wrappers against a simulated phone, whose recorded native calls
 * (Phone.Calls) and debug log are compared with the exact strings each wrapper should send. Each
 * test builds the objects it needs on a fresh scene from SceneTest, which clears the loop and
 * Phone.Calls and gives each test its own save folder. Loop.Run and Loop.Frame advance simulated
 * time so deferred work such as screenshots or keyboard results finishes before the checks.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Android;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PluginTests : SceneTest
{
    /// <summary>
    /// The eight-byte PNG signature; a written screenshot must begin with it to count as a real
    /// PNG.
    /// </summary>
    static readonly byte[] s_pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

    /// <summary>
    /// Keeps only the share calls, in the order they were recorded, so the checks also see repeats.
    /// </summary>
    static List<string> Shares() { return Phone.Calls.FindAll(c => c.StartsWith("com.rentelor.NativeShare.shareMsgAndPhoto(")); }

    [Fact]
    public void ShareButtonsShareAScreenshotWithTheLastScore()
    {
        OG.Datastore.db.lastScore = 42;
        GameObject go = new GameObject("Character");
        go.SetActive(false);
        RCharacter player = go.AddComponent<RCharacter>();

        player.OnButtonUp(new GameObject("btn_share").AddComponent<OButton>());
        player.ShareButton();
        // Lets a tenth of a second of loop time pass so the deferred screenshot is written and
        // shared before the file is read.
        Loop.Run(0.1f);

        string path = m_dataPath + "/Screenshot.png";
        Assert.Equal(s_pngSignature, File.ReadAllBytes(path)[..8]);
        // The expected text is the format constant filled with 42, then a newline and the share
        // URL.
        string message = string.Format(OGConstantTech.OGNativeShareMessage, 42) + "\n" + OGConstantTech.OGNativeShareUrl;
        string share = "com.rentelor.NativeShare.shareMsgAndPhoto(" + message + ", " + path + ")";
        // Two identical shares are expected, one from the button-up path and one from ShareButton.
        Assert.Equal(new[] { share, share }, Shares());
    }

    [Fact]
    public void ShareSampleSharesItsMessageAndACustomImageNeedsAFileAndAMessage()
    {
        OGNativeShareSample sample = new GameObject("sample").AddComponent<OGNativeShareSample>();
        sample.TakeScreenshotAndShareButtonClicked();
        Loop.Run(0.1f);
        sample.ShareButtonClicked();
        Loop.Run(0.1f);
        // Both sample actions share a message beginning "Think you can do better?".
        Assert.Equal(2, Shares().FindAll(c => c.StartsWith("com.rentelor.NativeShare.shareMsgAndPhoto(Think you can do better?")).Count);

        string screenshot = m_dataPath + "/Screenshot.png";
        // A missing image file, then a null message, must each send nothing, so the count stays at
        // the two earlier shares.
        OGNativeShare.Instance.ShareCustomImage("Look", null, m_dataPath + "/missing.png");
        OGNativeShare.Instance.ShareCustomImage(null, null, screenshot);
        Loop.Run(0.1f);
        Assert.Equal(2, Shares().Count);
    }

    [Fact]
    public void PushSendsItsObjectAndLocalPushAndHandlesItsCallbacks()
    {
        new GameObject("OGRoot").AddComponent<OGRoot>();
        // 3600d must be sent as "3600", with no decimal part.
        OGPush.Instance.ShowLocalPushAfter("Come back", 3600d);
        Assert.Contains("com.rentelor.OGPush.Init({\"unityObjectName\":\"OGPush\"})", Phone.Calls);
        Assert.Contains("com.rentelor.OGPush.ShowLocalPushAfter({\"message\":\"Come back\",\"delayTimeInSeconds\":\"3600\"})", Phone.Calls);
        // A phone whose locale writes a decimal comma still sends a dot.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        // German formatting would write 1.5 as "1,5"; the culture is put back before the check.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        OGPush.Instance.ShowLocalPushAfter("Soon", 1.5d);
        System.Globalization.CultureInfo.CurrentCulture = culture;
        Assert.Contains("com.rentelor.OGPush.ShowLocalPushAfter({\"message\":\"Soon\",\"delayTimeInSeconds\":\"1.5\"})", Phone.Calls);

        OGPush.Instance.LogEnabled = true;
        // The log is cleared so only the callbacks below can fill it; the unknown method name must
        // log nothing.
        Debug.log.Clear();
        Phone.SendMessage("OGPush", "JniCallback", "{\"methodName\":\"didOpenSomething\"}");
        Assert.Empty(Debug.log);
        Phone.SendMessage("OGPush", "JniCallback", "{\"methodName\":\"didReceiveLocalNotification\"}");
        Assert.Equal(new[] { "<<<<< [CALLBACK] OGPush::didReceiveLocalNotification" }, Debug.log);
    }

    [Fact]
    public void KeyboardGivesItsTextOnceToTheLatestCallback()
    {
        List<string> first = new List<string>();
        List<string> second = new List<string>();
        OGNativeKeyboard.Instance.OpenKeyboard("Name", first.Add);
        // The second OpenKeyboard replaces the first callback.
        OGNativeKeyboard.Instance.OpenKeyboard("Name", second.Add);
        Loop.FinishKeyboard("Rider");
        Loop.Frame();
        // A second frame shows that the text is delivered only once.
        Loop.Frame();
        Assert.Empty(first);
        Assert.Equal(new[] { "Rider" }, second);
    }

    [Fact]
    public void DeepLinkAndAppStoreSamplesReachTheirPlugins()
    {
        GameObject button = new GameObject("DetectButton");
        Text label = new GameObject("Label").AddComponent<Text>();
        // The sample writes its result into the Text that sits under the detect button.
        label.transform.SetParent(button.transform, false);
        OGNativeDeepLinkSample deepLink = new GameObject("DeepLinkSample").AddComponent<OGNativeDeepLinkSample>();
        deepLink.detectGameButton = button;
        deepLink.DetectAppButtonClicked();
        Assert.Equal("Detect App: [YES]", label.text);
        deepLink.OpenAppButtonClicked();
        // The private static bundleId is read by reflection to build the expected call.
        object bundleId = typeof(OGNativeDeepLinkSample).GetField("bundleId", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Exactly one call is expected, so detecting the app records no native call.
        Assert.Equal(new[] { "com.rentelor.OGNativeDeepLink.OpenApp({\"iOSDeepLink\":null,\"androidPackageName\":\"" + bundleId + "\"})" }, Phone.Calls);

        new GameObject("AppStoreSample").AddComponent<OGNativeAppStoreSample>().OpenStoreButtonClicked();
        Assert.Contains(Phone.Calls, c => c.StartsWith("com.rentelor.OGNativeAppStore.OpenInAppAppStore(") && c.EndsWith("\"androidPackageName\":\"com.rentelor.noone\"})"));
        Debug.log.Clear();
        Phone.CloseAppStore();
        // Closing the store must run the sample's close handler, which logs this one line.
        Assert.Equal(new[] { "In OGNativeAppStoreSample.PerformStoreCloseProcess() here" }, Debug.log);
    }

    [Fact]
    public void ICloudExcludeAnswersFalse()
    {
        // Asking to exclude a folder from iCloud backup answers false here.
        Assert.False(OGNativeICloud.Instance.ExcludeFilePathFromICloudBackup(m_dataPath));
    }

    [Fact]
    public void GoogleAnalyticsStartsItsTrackerWithTheAppsDetails()
    {
        new GameObject("OGRoot").AddComponent<OGRoot>();
        // Adding OGRoot builds the analytics object, whose child tracker is filled from
        // OGConstantTech and started.
        GoogleAnalyticsV4 tracker = OGGoogleAnalytics.Instance.GetComponentInChildren<GoogleAnalyticsV4>();
        Assert.Equal(OGConstantTech.OGGoogleAnalyticsAndroidTrackingID, tracker.androidTrackingCode);
        Assert.Equal(new[] { OGConstantTech.AppStoreTitle, OGConstantTech.BundleId, OGConstantTech.AppVersion }, new[] { tracker.productName, tracker.bundleIdentifier, tracker.bundleVersion });
        Assert.True(tracker.started);
    }

    [Fact]
    public void LocalyticsSampleButtonsReachLocalyticsWithTheirValues()
    {
        // Restart clears only Phone.Calls and the loop, so this static list is cleared by hand.
        Prime31.Localytics.Calls.Clear();
        new GameObject("Localytics").AddComponent<Prime31.LocalyticsUIManager>();
        // Buttons are clicked in order; "Set Custom Dimensions" records two calls, and "init "
        // ends with a space.
        foreach (string label in new[] { "Init", "Set Custom Dimensions", "Start Session", "Set Customer Id", "Enable Logging", "Tag Event", "Tag Event + Attributes" })
            Loop.ClickGUI(label);
        Assert.Equal(new[] { "init ", "setCustomDimension 1 the value", "setCustomDimension 2 another value", "startSession",
            "setCustomerId unique-id", "setLoggingEnabled True", "tagEvent My fancy event", "tagEventWithAttributes even fancier event key=value,another=one" },
            Prime31.Localytics.Calls);
    }
}
