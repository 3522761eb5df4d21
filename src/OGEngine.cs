/*
 * InitPlugins runs its setup steps in a fixed order, and later steps depend on earlier ones.
 * OGAnalytics.Init and OGRateUs.Init both read OG.Remote.Config, so Remote.Init must come before
 * them. Each module's show and hide delegates are paired with disabling and re-enabling game
 * touches, so the game ignores touches while an ad or alert covers it. The backdoor panel is
 * filled last: OGEngineDmz's own entries come first, then one titled block per module.
 * GameScene_GameStart and GameScene_OnGameEnd forward a game's start and end to OGAnalytics as the
 * Endless progression.
 */
using System.Reflection;

/// <summary>
/// Starts and joins the OG modules once, from OGRoot.Awake, and hands each OGEngineDmz hook to the
/// module delegate that calls it.
/// </summary>
public class OGEngine : Singleton<OGEngine>
{
    bool m_isInit;

    public void InitPlugins()
    {
        // The flag is set before any step runs, so a second call returns at once and no delegate
        // is wired twice.
        if (m_isInit)
        {
            return;
        }
        m_isInit = true;

        // Datastore: the save is loaded as the datastore starts, then patched and written.
        OG.EngineDmz.InitGameDb();

        // Remote config; an unreachable server leaves the defaults.
        OG.Remote.Init(OGConstantTech.Sku, OGConstantTech.OGServerHostName);
        OG.Remote.DownloadLiveConfigIfNeeded();

        // Stats
        OG.Stats.Init();
        OG.Stats.onEveryMinuteDelegate = OG.EngineDmz.OGAnalytics_OnEveryMinute;

        // Analytics
        OG.Analytics.Init();
        OGGoogleAnalytics.Instance.Init(OGConstantTech.OGGoogleAnalyticsAndroidTrackingID, true, true);

        // Ads
        OG.AdMgr.Init(OGAdPosition.BottomCentered);
        OG.AdMgr.OnInterstitialShow = OG.EngineDmz.DisableAllGameTouches;
        OG.AdMgr.OnInterstitialHide = OG.EngineDmz.EnableAllGameTouches;
        OG.AdMgr.OnVideoShow = OG.EngineDmz.DisableAllGameTouches;
        OG.AdMgr.OnVideoHide = OG.EngineDmz.EnableAllGameTouches;
        OG.AdMgr.OnVideoComplete = OG.EngineDmz.OGAdMgr_OnVideoComplete;

        // Rate us
        OG.RateUs.Init(OGConstantTech.Sku, OGConstantTech.IOSAppId, OGConstantTech.AndroidPackageName, OGConstantTech.OGServerHostName,
            OG.Remote.Config.OGRateUsMaxNumOfFeedbackPrompt,
            OGConstantTech.AskTitle, OGConstantTech.AskMessage,
            OGConstantTech.ThankTitle, OGConstantTech.ThankMessage,
            OGConstantTech.AskTitleIncent, OGConstantTech.AskMessageIncent,
            OGConstantTech.ThankTitleIncent, OGConstantTech.ThankMessageIncent);
        // OGRateUs calls the shown delegate right after it asks for the alert and the closed
        // delegate before acting on the choice, so touches are back on before the store or the
        // feedback keyboard opens.
        OG.RateUs.onRateUsAlertShownDelegate = OG.EngineDmz.DisableAllGameTouches;
        OG.RateUs.onRateUsAlertClosedDelegate = OG.EngineDmz.EnableAllGameTouches;

        // IAP
        OGIap.Instance.Init(OGConstantTech.OGIapAndroidInAppBillingBase64EncodedRSAPublicKey, OG.EngineDmz.OGIap_ProductDataList());
        OGIap.Instance.OnPurchaseProductComplete = OG.EngineDmz.OGIap_OnPurchaseProductComplete;
        OGIap.Instance.OnRestoreProductComplete = OG.EngineDmz.OGIap_OnRestoreProductComplete;

        // Push
        OGPush.Instance.Init();

        // Backdoor
        OG.Backdoor.AddTitle("[ OGEngineDmz ]");
        OG.EngineDmz.PopulateGameHackToBackdoor();
        OG.Backdoor.AddSpacing();
        OG.AdMgr._AddBackdoorButton();
        AddBackdoorButtons(OGPush.Instance);
        AddBackdoorButtons(OGNativeShare.Instance);
        AddBackdoorButtons(OGNativeKeyboard.Instance);
        AddBackdoorButtons(OGGoogleAnalytics.Instance);
    }

    public void GameScene_GameStart()
    {
        OG.Analytics.GameStartEvent();
    }

    public void GameScene_OnGameEnd()
    {
        // The score is read from db.lastScore, so the game must set it before calling this.
        OG.Analytics.GameEndEvent(OG.Datastore.db.lastScore);
    }

    /// <summary>
    /// Each public "_Name" method of the module becomes a button labelled "Name".
    /// </summary>
    void AddBackdoorButtons(object module)
    {
        OG.Backdoor.AddTitle("[ " + module.GetType().Name + " ]");
        // DeclaredOnly keeps out methods inherited from base classes; only parameterless methods
        // qualify because Invoke is given no arguments. For example, "_Reset()" becomes a button
        // labelled "Reset", while "_Send(int)" and "Reset()" are skipped.
        foreach (MethodInfo method in module.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (method.Name.StartsWith("_") && method.GetParameters().Length == 0)
            {
                // The delegate captures this per-iteration local, so each button calls the method
                // it was made for.
                MethodInfo backdoorMethod = method;
                OG.Backdoor.AddButton(method.Name.Substring(1), delegate()
                {
                    // The method runs on the module instance; an exception thrown inside it comes
                    // back wrapped in TargetInvocationException.
                    backdoorMethod.Invoke(module, null);
                });
            }
        }
        // The spacing separates this module's block from the next one.
        OG.Backdoor.AddSpacing();
    }
}
