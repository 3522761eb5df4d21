/*
 * Checks the ad, purchase and rating flows. Each test starts the app with an OGRoot, then calls
 * OG.EngineDmz scene hooks and the character's buttons while Loop.Run advances app time in
 * seconds. Outcomes are read from the native calls recorded as strings in Phone.Calls, from the
 * count of shown interstitials and from the datastore's coins. CallsTo and Alerted match those
 * recorded calls by their prefix and content. Phone.PayNext and Phone.ChooseAlertButton choose how
 * the next purchase or alert turns out.
 */
using Android;
using EngineHost;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MonetisationTests : SceneTest
{
    /// <summary>
    /// OGRoot is added to an object that is already active.
    /// </summary>
    static void StartApp() { new GameObject("OGRoot").AddComponent<OGRoot>(); }

    // The player's buttons, on a character not in play.
    static RCharacter Player()
    {
        GameObject go = new GameObject("Character");
        go.SetActive(false);
        // The object is deactivated before the component is added, so in Unity the character's
        // Awake does not run and only its button methods are used.
        return go.AddComponent<RCharacter>();
    }

    /// <summary>
    /// Counts the calls that begin with the fixed package prefix followed by the given class and
    /// method, such as "OGAdChartboost.Init(".
    /// </summary>
    static int CallsTo(string call) { return Phone.Calls.FindAll(c => c.StartsWith("com.rentelor." + call)).Count; }

    /// <summary>
    /// True if any native alert call contains the text anywhere in its arguments.
    /// </summary>
    static bool Alerted(string text) { return Phone.Calls.Exists(c => c.StartsWith("com.rentelor.OGNativeAlert.ShowAlert(") && c.Contains(text)); }

    [Fact]
    public void DefaultConfigSwitchesOnAdmobAndChartboostButNotUnity()
    {
        StartApp();
        foreach (OGAdBase ad in OG.AdMgr.GetComponentsInChildren<OGAdBase>())
            Assert.Equal(ad.AdName != "OGAdUnity", ad.EnableAd);
        Assert.Equal(1, CallsTo("OGAdChartboost.Init("));
    }

    [Fact]
    public void HomeShowsTheBannerOnceItsTimingIsReached()
    {
        StartApp();
        OG.EngineDmz.HomeScene_OnShow();
        Assert.False(OG.AdMgr.IsShowingBannerAd);
        // The first home show comes too early for the banner. After 60 s, the next show displays
        // it.
        Loop.Run(60, 1f);
        OG.EngineDmz.HomeScene_OnShow();
        Assert.True(OG.AdMgr.IsShowingBannerAd);

        // The auto refresh reloads the banner after each of its intervals.
        OGAdBase admob = OG.AdMgr.GetComponentInChildren<OGAdAdmob>();
        admob.HasBanner = false;
        // HasBanner is cleared before a 30 s refresh starts, so only the refresh can set it again
        // within the 31 s run.
        OG.AdMgr.StartCoroutine(OG.AdMgr.AutoRefreshBannerCoroutine(30));
        Loop.Run(31, 1f);
        Assert.True(admob.HasBanner);
    }

    [Fact]
    public void ResultShowsAnInterstitialOnceItsTimingIsReached()
    {
        StartApp();
        int shown = InterstitialAd.Shown.Count;
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.Equal(shown, InterstitialAd.Shown.Count);
        // The first result adds no interstitial, but after 180 s the next one adds exactly one.
        Loop.Run(180, 1f);
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.Equal(shown + 1, InterstitialAd.Shown.Count);
    }

    [Fact]
    public void ChartboostFailedInterstitialIsLoadedAgainAfterItsInterval()
    {
        StartApp();
        int loads = CallsTo("OGAdChartboost.LoadInterstitial(");
        // A failure delivered through the AdDelegate message starts the reload wait. There is no
        // reload after 39 s and exactly one after 41 s.
        Phone.SendMessage("OGAdMgr", "AdDelegate", "{\"adName\":\"OGAdChartboost\",\"methodName\":\"OnInterstitialAdFailedToLoad\",\"detail\":\"no fill\"}");
        Loop.Run(39, 1f);
        Assert.Equal(loads, CallsTo("OGAdChartboost.LoadInterstitial("));
        Loop.Run(2, 1f);
        Assert.Equal(loads + 1, CallsTo("OGAdChartboost.LoadInterstitial("));
    }

    [Fact]
    public void UnpaidRemoveAdsKeepsTheAdsAndAPaidRestoreTurnsThemOff()
    {
        StartApp();
        RCharacter player = Player();
        // 180 s pass first so that both the banner and the interstitial timing are reached.
        Loop.Run(180, 1f);
        int shown = InterstitialAd.Shown.Count;

        // With no payment, remove-ads and restore leave the banner showing, and only one purchase
        // call is made.
        player.RemoveAdButton();
        player.RestorePurchaseButton();
        OG.EngineDmz.HomeScene_OnShow();
        Assert.True(OG.AdMgr.IsShowingBannerAd);
        Assert.Equal(1, CallsTo("OGIap.PurchaseProduct("));

        // A paid restore hides the banner and blocks the interstitial whose timing was already
        // reached.
        Phone.PayNext();
        player.RestorePurchaseButton();
        Assert.False(OG.AdMgr.IsShowingBannerAd);
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.Equal(shown, InterstitialAd.Shown.Count);
    }

    [Fact]
    public void PaidRemoveAdsKeepsBannerInterstitialAndCrossSellOffAfterARestart()
    {
        StartApp();
        // The payment is set up before the button press. The following Restart then shows that the
        // purchase persists into the next start.
        Phone.PayNext();
        Player().RemoveAdButton();

        Restart();
        StartApp();
        Loop.Run(180, 1f);
        int shown = InterstitialAd.Shown.Count;
        OG.EngineDmz.HomeScene_OnShow();
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.False(OG.AdMgr.IsShowingBannerAd);
        Assert.Equal(shown, InterstitialAd.Shown.Count);
        Assert.Equal(0, CallsTo("OGCrossSell.ShowFullAd("));
    }

    [Fact]
    public void UnityVideoWatchedToTheEndCreditsItsCoins()
    {
        // The config is written before StartApp so that Unity ads are enabled and are the only
        // video source.
        OG.Remote.Config.OGAdMgrAdEnableString = "{OGAdAdmob,OGAdChartboost,OGAdUnity}";
        OG.Remote.Config.OGAdMgrVideoOrderString = "{OGAdUnity}";
        StartApp();

        OG.AdMgr.ShowVideo();
        Advertisement.Close(ShowResult.Skipped);
        // A skipped video credits nothing. A finished one credits exactly the configured incentive
        // coins.
        Assert.Equal(0, OG.Datastore.db.TotalCoins);
        OG.AdMgr.ShowVideo();
        Advertisement.Close(ShowResult.Finished);
        Assert.Equal(OG.Remote.Config.OGAdMgrVideoAdIncentCoins, OG.Datastore.db.TotalCoins);
    }

    [Fact]
    public void RateButtonAsksAndRatingOpensTheStorePage()
    {
        StartApp();
        Player().RateButton();
        // The ask alert appears and no store call is made until button 1 is chosen. Then exactly
        // one store call names the package, and a thank-you alert follows.
        Assert.True(Alerted(OGConstantTech.AskTitle));
        Assert.Equal(0, CallsTo("OGNativeAppStore."));

        Phone.ChooseAlertButton(1);
        Assert.Single(Phone.Calls.FindAll(c => c.StartsWith("com.rentelor.OGNativeAppStore.OpenDeviceAppStore(")
            && c.Contains("\"androidPackageName\":\"" + OGConstantTech.AndroidPackageName + "\"")));
        Assert.True(Alerted(OGConstantTech.ThankTitle));
    }

    [Fact]
    public void DecliningToRateAsksForFeedbackUpToItsMaximum()
    {
        StartApp();
        RCharacter player = Player();
        player.RateButton();
        // Button 0 declines, and the typed feedback is sent only after one more frame.
        Phone.ChooseAlertButton(0);
        Loop.FinishKeyboard("More bikes");
        Loop.Frame();
        Assert.Contains(Phone.Calls, c => c.StartsWith("com.rentelor.OGRateUs.SendFeedback(") && c.Contains("\"feedback\":\"More bikes\""));

        player.RateButton();
        Phone.ChooseAlertButton(0);
        Loop.FinishKeyboard("Again");
        Loop.Frame();
        // The second decline sends no more feedback, so the total stays at one, and the store is
        // never opened.
        Assert.Equal(1, CallsTo("OGRateUs.SendFeedback("));
        Assert.Equal(0, CallsTo("OGNativeAppStore."));
    }

    [Fact]
    public void IncentiveRateUsShowsWhenItsConditionsAndTimingHoldAndPaysOnce()
    {
        StartApp();
        // The first result call is made before the 1800 s run. After it, a minimum highscore of
        // 100 blocks the prompt entirely, with no alert call at all.
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Loop.Run(1800, 1f);
        OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore = 100;
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.Equal(0, CallsTo("OGNativeAlert."));

        OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore = 0;
        // With the minimum at 0, the prompt shows. Accepting it credits 200 coins, shows two
        // follow-up alerts and opens the store once.
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Assert.True(Alerted("get 200 FREE coins"));
        Phone.ChooseAlertButton(1);
        Assert.Equal(200, OG.Datastore.db.TotalCoins);
        Assert.True(Alerted("\"200 Free Coins\""));
        Assert.True(Alerted("We have added 200 free coins"));
        Assert.Equal(1, CallsTo("OGNativeAppStore.OpenDeviceAppStore("));

        Loop.Run(900, 1f);
        int alerts = CallsTo("OGNativeAlert.");
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        Phone.ChooseAlertButton(1);
        // 900 s later, another result shows no alert, and accepting credits nothing more.
        Assert.Equal(alerts, CallsTo("OGNativeAlert."));
        Assert.Equal(200, OG.Datastore.db.TotalCoins);
    }
}
