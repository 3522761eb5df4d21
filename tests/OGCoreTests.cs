/*
 * Checks the OG core's startup, save file, backdoor gating, GameDb persistence and schema
 * patching, timing strings, stats, analytics events, remote config and cross-sell timing. StartApp
 * activates an OGRoot much as a scene load would and clears the analytics events it caused.
 * StartAgain does the same after Restart, so values that outlive it were read back from storage.
 * Save data is read from GameDb.xml under m_dataPath, and events and native calls are read from
 * the GameAnalytics and Phone.Calls records.
 */
using System.IO;
using System.Linq;
using EngineHost;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

public class OGCoreTests : SceneTest
{
    // The game's start: a scene holding OGRoot is activated.
    static void StartApp()
    {
        // The root is built inactive and then activated, so OGRoot's startup runs on activation
        // with the component already attached.
        GameObject root = new GameObject("OGRoot");
        root.SetActive(false);
        root.AddComponent<OGRoot>();
        root.SetActive(true);
        // Events from startup are cleared so that each test counts only the events it triggers.
        GameAnalytics.Events.Clear();
    }

    static void StartAgain()
    {
        Restart();
        StartApp();
    }

    static string[] EventsOf(string name)
    {
        return GameAnalytics.Events.Where(e => e.StartsWith(name)).ToArray();
    }

    static int FullAdsShown()
    {
        return Android.Phone.Calls.Count(c => c.StartsWith("com.rentelor.OGCrossSell.ShowFullAd("));
    }

    [Fact]
    public void StartUpWritesThePatchedSaveAndFillsTheBackdoorOnce()
    {
        StartApp();
        // Another scene's OGRoot joins nothing a second time.
        StartApp();
        // The file on disk already holds the patched flag isVirginDb = false after startup.
        Assert.Contains("<isVirginDb>false</isVirginDb>", File.ReadAllText(Path.Combine(m_dataPath, "GameDb.xml")));

        Loop.ClickGUI("Backdoor");
        Loop.ClickGUI(" Earn 100 coin");
        // Before the setting scene is shown, the backdoor's earn button adds nothing. While it is
        // shown, the button adds 100 and reports the new total.
        Assert.Equal(0, OG.Datastore.db.TotalCoins);

        OG.EngineDmz.SettingScene_OnShow();
        Loop.ClickGUI("Backdoor");
        Loop.ClickGUI(" Earn 100 coin");
        Assert.Equal(100, OG.Datastore.db.TotalCoins);
        Assert.Equal("Add 100 Coins, Total Coins: 100", OG.Backdoor.Status);
        Loop.ClickGUI("Enable/Disable Logs");
        Assert.Equal("AdMgr Log Enabled = True", OG.Backdoor.Status);
        Loop.ClickGUI("ShowLocalPush");
        // The local push button leaves a push call as the last native call.
        Assert.StartsWith("com.rentelor.OGPush.ShowLocalPushAfter(", Android.Phone.Calls.Last());

        OG.EngineDmz.SettingScene_OnClose();
        Loop.ClickGUI(" Earn 100 coin");
        // Closing the setting scene disables the backdoor again.
        Assert.Equal(100, OG.Datastore.db.TotalCoins);
    }

    [Fact]
    public void SaveDataOutlivesARestart()
    {
        StartApp();
        GameDb db = OG.Datastore.db;
        db.SetScore(12);
        db.totalCoinsEarned = 50;
        db.totalCoinsSpent = 20;
        db.gameCharUnlocked[4] = true;
        db.soundEnabled = false;
        OG.Datastore.SaveDbToDisk();

        StartAgain();
        db = OG.Datastore.db;
        Assert.Equal(12, db.highscore);
        // The coins after the restart are 50 earned less 20 spent, which is 30. The unlock list is
        // read back with its 21 entries.
        Assert.Equal(30, db.TotalCoins);
        Assert.True(db.gameCharUnlocked[4]);
        Assert.Equal(21, db.gameCharUnlocked.Length);
        Assert.False(db.soundEnabled);
    }

    [Fact]
    public void InitGameDbGivesANewSaveTheLatestSchemaAndPatchesAV1Save()
    {
        StartApp();
        // A new save is created with the latest schema, no virgin flag and sound on.
        Assert.Equal(OGConstantTech.LatestGameDbSchemaVersion, OG.Datastore.db.gameDbSchemaVersion);
        Assert.False(OG.Datastore.db.isVirginDb);
        Assert.True(OG.Datastore.db.soundEnabled);

        // A v1 save knows neither isVirginDb nor the schema, nor the new names.
        File.WriteAllText(Path.Combine(m_dataPath, "GameDb.xml"),
            "<GameDb><dbDsVersion>1</dbDsVersion><totalCoinsEarned>5</totalCoinsEarned>" +
            "<gameCharUnlocked><boolean>true</boolean><boolean>false</boolean><boolean>true</boolean></gameCharUnlocked>" +
            "<gameBgmEnable>false</gameBgmEnable><gameSfxEnable>false</gameSfxEnable><gameBestScore>42</gameBestScore>" +
            "<gameCharChosen>2</gameCharChosen><gameCurrency>300</gameCurrency></GameDb>");
        StartAgain();
        GameDb db = OG.Datastore.db;
        // The v1 save is patched to schema 2 and its old fields are mapped to new ones. The best
        // score of 42 fills both highscore and lastHighscore, and coins become 5 + 300 = 305.
        Assert.False(db.isVirginDb);
        Assert.Equal(2, db.gameDbSchemaVersion);
        Assert.False(db.musicEnabled);
        Assert.False(db.soundEnabled);
        Assert.Equal(42, db.highscore);
        Assert.Equal(42, db.lastHighscore);
        Assert.Equal(2, db.lastCharacterIdSelected);
        Assert.Equal(305, db.totalCoinsEarned);
        // The three old unlock flags are padded with 18 false entries to reach 21.
        Assert.Equal(new[] { true, false, true }.Concat(new bool[18]), db.gameCharUnlocked);
    }

    [Fact]
    public void SetScoreKeepsOrRaisesTheHighscoreAndTotalCoinsIsEarnedLessSpent()
    {
        GameDb db = new GameDb();
        db.SetScore(10);
        db.SetScore(4);
        // A lower score of 4 only changes lastScore. A higher one of 15 raises highscore and
        // lastHighscore, while secondLastHighscore keeps 10.
        Assert.Equal(new[] { 4, 10, 10, 10 }, new[] { db.lastScore, db.highscore, db.lastHighscore, db.secondLastHighscore });
        db.SetScore(15);
        Assert.Equal(new[] { 15, 15, 15, 10 }, new[] { db.lastScore, db.highscore, db.lastHighscore, db.secondLastHighscore });

        db.totalCoinsEarned = 30;
        db.totalCoinsSpent = 12;
        Assert.Equal(18, db.TotalCoins);
    }

    [Fact]
    public void TimingStringsShowOncePerGapOfAppTimeAcrossRestarts()
    {
        StartApp();
        Loop.Run(9.5f);
        // "{10,5,-1}" first shows at 10 s, so it is false at 9.5 s and true at 10.5 s. "{}" never
        // shows.
        Assert.False(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));
        Loop.Run(1f);
        Assert.True(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));
        Assert.True(OGUtil.CheckTimeInSecondsReached("{10}", "b"));
        Assert.False(OGUtil.CheckTimeInSecondsReached("{}", "c"));
        OGUtil.SetTimeInSecondsReached("a");
        OGUtil.SetTimeInSecondsReached("b");
        // Marking a show makes the check false until the next gap has passed.
        Assert.False(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));

        Loop.Run(5f);
        // At 15.5 s the 5 s gap has passed, so the check is true again. After it is marked, the
        // check is false 4 s later.
        Assert.True(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));
        OGUtil.SetTimeInSecondsReached("a");
        Loop.Run(4f);
        Assert.False(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));

        // At 19 s, 4 s after the second show: the third show waits for the repeated 5 s gap.
        StartAgain();
        Assert.False(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));
        Loop.Run(1.5f);
        // 1.5 s more passes that 5 s gap.
        Assert.True(OGUtil.CheckTimeInSecondsReached("{10,5,-1}", "a"));
        // Without -1, a list shows no more than its gaps.
        Assert.False(OGUtil.CheckTimeInSecondsReached("{10}", "b"));
        Assert.False(OGUtil.CheckTimeInSecondsReached("{}", "c"));
    }

    [Fact]
    public void StatsAddUpAppTimeAcrossStartsAndSendTheDesignEventsAtTheTuningMinutes()
    {
        StartApp();
        // Paused play stops game time, not app time.
        Time.timeScale = 0f;
        Loop.Run(60.5f);
        Assert.Equal(new[] { "NewDesignEvent(AfterMin00001:Coin:TotalCoinsEarn, 0)", "NewDesignEvent(AfterMin00001:Coin:TotalCoinsSpent, 0)",
            "NewDesignEvent(AfterMin00001:Score:HighscoreReach, 0)" }, EventsOf("NewDesignEvent"));

        GameAnalytics.Events.Clear();
        Time.timeScale = 1.45f;
        Loop.Run(60f);
        // Minute 2 sends no design event, while minute 3 sends three.
        Assert.Empty(EventsOf("NewDesignEvent"));
        Loop.Run(60f);
        Assert.Equal(3, EventsOf("NewDesignEvent(AfterMin00003:").Length);
        Assert.Equal(180, OG.Stats.SessionTimeInSeconds);

        StartAgain();
        // App time carries across the restart at 180 s, while session time starts again at 0.
        Assert.Equal(180, OG.Stats.AppTimeInSeconds);
        Assert.Equal(0, OG.Stats.SessionTimeInSeconds);
        Loop.Run(120.5f);
        Assert.Equal(5, OG.Stats.AppTimeInMinutes);
        Assert.Equal(2, OG.Stats.SessionTimeInMinutes);
        // 120.5 s later the app is at 5 minutes and the session at 2, and minute 5 sends three
        // events.
        Assert.Equal(3, EventsOf("NewDesignEvent(AfterMin00005:").Length);
    }

    [Fact]
    public void AnalyticsSendsCoinsProgressAndOnceOnlyEvents()
    {
        StartApp();
        OG.EngineDmz.OGAnalytics_OnCoinEarned(25, "Flip");
        OG.EngineDmz.OGAnalytics_OnCoinEarned(0, "Flip");
        OG.EngineDmz.OGAnalytics_OnCoinEarned(-1, "RateUsIncentive");
        // Only the positive amount makes a resource event. The amounts 0 and −1 send nothing.
        Assert.Equal(new[] { "NewResourceEvent(GAResourceFlowTypeSource, Coin, 25, CoinEarn, Flip)" }, GameAnalytics.Events);

        // Results of 7, then 16: the second passes the intervals 10 and 15 only.
        GameAnalytics.Events.Clear();
        OG.EngineDmz.GameScene_GameStart();
        OG.Datastore.db.SetScore(7);
        OG.Datastore.db.SetScore(16);
        OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
        OG.EngineDmz.GameScene_OnGameEnd();
        // A score of 7 passes no interval. The later 16 passes 10 and 15, and the run completes
        // with its score.
        Assert.Equal(new[] { "NewProgressionEvent(Start, Endless)", "NewProgressionEvent(Complete, Endless, Pole00010)",
            "NewProgressionEvent(Complete, Endless, Pole00015)", "NewProgressionEvent(Complete, Endless, 16)" }, EventsOf("NewProgressionEvent"));

        GameAnalytics.Events.Clear();
        OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter("Car A");
        OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter("Car A");
        // Two rewards in one session give two design events. After a restart, the same name gives
        // no design event, only one resource event.
        Assert.Equal(2, EventsOf("NewDesignEvent").Length);
        StartAgain();
        OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter("Car A");
        Assert.Empty(EventsOf("NewDesignEvent"));
        Assert.Single(EventsOf("NewResourceEvent"));
    }

    [Fact]
    public void RemoteConfigLoadsTheServedValuesOncePerRefreshAndKeepsItsConfigWhenTheServerIsDown()
    {
        // The server is created before the app starts, but the config stays "local" until Init and
        // a download.
        ConfigServer.Server server = new ConfigServer.Server();
        StartApp();
        Assert.Equal("local", OG.Remote.Config.ConfigSource);

        int refreshed = 0;
        OG.Remote.onRemoteConfigRefreshedDelegate = delegate() { refreshed++; };
        OG.Remote.Init(OGConstantTech.Sku, server.Address);
        // The first download returns true, loads the served values and calls the refresh delegate
        // once.
        Assert.True(OG.Remote.DownloadLiveConfigIfNeeded());
        Assert.Equal("server", OG.Remote.Config.ConfigSource);
        Assert.Equal("{300,300,-1}", OG.Remote.Config.OGCrossSellShowTimingString);
        Assert.Equal(0.8f, OG.Remote.Config.OGRateUsIncentPromptMinimumHighScorePercent);
        Assert.Equal(1, refreshed);

        Assert.False(OG.Remote.DownloadLiveConfigIfNeeded());
        // A second download in the same refresh returns false and sends no request.
        Assert.Equal(1, server.Requests);

        server.Dispose();
        StartAgain();
        OG.Remote.Init(OGConstantTech.Sku, server.Address);
        // With the server gone, the download after the restart returns false and the config stays
        // "local".
        Assert.False(OG.Remote.DownloadLiveConfigIfNeeded());
        Assert.Equal("local", OG.Remote.Config.ConfigSource);
    }

    [Fact]
    public void CrossSellShowsTheFullAdOnItsTimingUntilDisabledForGood()
    {
        StartApp();
        Loop.Run(119.5f);
        OG.EngineDmz.HomeScene_OnShow();
        // There is no full ad at 119.5 s. At 120.5 s, two home shows give only one full ad.
        Assert.Equal(0, FullAdsShown());
        Loop.Run(1f);
        OG.EngineDmz.HomeScene_OnShow();
        OG.EngineDmz.HomeScene_OnShow();
        Assert.Equal(1, FullAdsShown());

        // Ads removed: the gap passes, no full ad, also after a restart.
        OG.EngineDmz.OGIap_OnPurchaseProductComplete(OGConstant.IapRemoveAd, true);
        Loop.Run(120f);
        OG.EngineDmz.HomeScene_OnShow();
        Assert.Equal(1, FullAdsShown());
        StartAgain();
        OG.EngineDmz.HomeScene_OnShow();
        Assert.Equal(0, FullAdsShown());
    }
}
