/*
 * Drives the bike game through a BikeHost using text commands such as "tap", "tick", "land",
 * "flip", "crash" and "drag", then checks the rider, level, shop and saved data that those
 * commands leave behind. Each test builds its host first, usually with Home, and the later
 * commands in a test act on the state the earlier ones left. Rider, Level and Db read live objects
 * from the host's scene and from the datastore, so every assertion sees the current values. Play
 * then walks through the first-play tutorial, and Active counts the enabled pieces in the level's
 * platform cache.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The bike game's jobs, played through the example's scene and commands.
public class GameTests : SceneTest
{
    /// <summary>
    /// Every test replaces this host, either in Home or directly, and all the helpers read through
    /// it, so it must be set before the first Run.
    /// </summary>
    BikeHost m_host;
    RCharacter Rider { get { return m_host.Scene.Character; } }
    RLevelManager Level { get { return m_host.Scene.Level; } }
    GameDb Db { get { return OG.Datastore.db; } }

    /// <summary>
    /// Runs the commands in the order given, so each command sees what the ones before it changed.
    /// </summary>
    void Run(params string[] lines)
    {
        foreach (string line in lines) m_host.Do(line);
    }

    void Home()
    {
        m_host = new BikeHost();
        // Three seconds of ticks are enough to get past the splash to the home screen, as the
        // first test asserts.
        Run("tick 3");
    }

    // The first play of a session goes through the three tutorial pages.
    void Play()
    {
        // The three tutorial taps cover the three pages, and the last one reaches play. Holding
        // the right button then starts riding, which the tutorial test shows as the ACCELERATE
        // state.
        Run("tap btn_play", "tap btn_play_tutorial", "tap btn_play_tutorial", "tap btn_play_tutorial", "down btn_right");
    }

    int Active(string type)
    {
        // A null type counts every active piece. Any other type must match the name "platform_" +
        // type exactly, and this is the same nine-character prefix that a later test strips with
        // Substring(9).
        return Level.m_listPlatformCache.Count(p => p.activeSelf && (type == null || p.name == "platform_" + type));
    }

    [Fact]
    public void StartShowsTheSplashThenHomeWithTenPiecesLaidAhead()
    {
        m_host = new BikeHost();
        Assert.Equal("splash", m_host.Screen());
        Run("tick 3");
        Assert.Equal(RGAME_STATE.HOME, Rider.m_eState);
        Assert.Equal("home", m_host.Screen());
        // With no play yet, the home screen already has ten pieces laid ahead.
        Assert.Equal(10, Active(null));
    }

    [Fact]
    public void FirstPlayGoesThroughTheTutorialPagesAndHoldingRightAccelerates()
    {
        Home();
        Run("tap btn_play");
        TutorialAnimator pages = Rider.m_objectAnimatedTutorialPopup.GetComponent<TutorialAnimator>();
        Assert.Equal("tutorial", m_host.Screen());
        Run("tap btn_play_tutorial");
        // One forward tap shows the second page. Two back taps then leave no page shown, so four
        // forward taps are needed to reach play, where Play needs only three.
        Assert.True(pages.m_listPages[1].activeSelf);
        Run("tap btn_play_tutorial_back", "tap btn_play_tutorial_back");
        Assert.True(pages.m_listPages.All(page => !page.activeSelf));
        Run("tap btn_play_tutorial", "tap btn_play_tutorial", "tap btn_play_tutorial", "tap btn_play_tutorial");
        Assert.Equal("play", m_host.Screen());
        Assert.Equal(1, Db.tutorialCount);

        Run("down btn_right", "tick 0.2");
        Assert.Equal(RGAME_STATE.ACCELERATE, Rider.m_eState);
        // After 0.2 s of holding, the wheel's angular velocity equals the speed of the first bike
        // in the list.
        Assert.Equal(Rider.m_listCar[0].speed, Rider.m_rigidbodyWheel.angularVelocity);
        Run("up btn_right");
        Assert.Equal(RGAME_STATE.IDLE, Rider.m_eState);

        // Later plays of the session start at once.
        Run("crash", "tick 3", "tap btn_home", "tick 3", "tap btn_play");
        // After the crash, results, home and splash, tapping play goes straight to START instead
        // of the tutorial.
        Assert.Equal(RGAME_STATE.START, Rider.m_eState);
        Assert.Equal(1, Db.tutorialCount);
    }

    [Fact]
    public void LandingScoresFlipsPayTheComboHighPolesPayFiveAndPiecesAreLaidAhead()
    {
        Home();
        // The highscore is set to 3, which is the score reached after the third landing, when the
        // flag is expected to be active.
        Db.highscore = 3;
        Play();
        Run("land");
        Assert.Equal(1, Rider.m_currentScore);
        // The first landing scores 1 and marks the first cached chunk as landed.
        Assert.True(Level.m_listPlatformCache[0].GetComponent<RPlatformChunk>().m_hasLanded);

        Run("flip", "land");
        // One flip before a landing pays 1 coin. Two flips in the next jump pay 3 more, for a
        // total of 4.
        Assert.Equal(1, Rider.m_currentCoins);
        Run("flip", "flip", "land");
        Assert.Equal(3, Rider.m_currentScore);
        Assert.True(Rider.m_objectFlag.activeSelf);
        Assert.Equal(1 + 3, Rider.m_currentCoins);

        Run("high");
        // A high pole adds 5, so the total is 1 + 3 + 5 = 9 coins.
        Assert.Equal(1 + 3 + 5, Rider.m_currentCoins);
        Run("land", "land");
        // At a score of 5, the active pieces rise from 10 to 15. At a score of 10 the count is
        // still 15, but the piece at index 4 has been switched off.
        Assert.Equal(15, Active(null));
        Run("land", "land", "land", "land", "land");
        Assert.Equal(10, Rider.m_currentScore);
        Assert.Equal(15, Active(null));
        Assert.False(Level.m_listPlatformCache[4].activeSelf);
    }

    [Fact]
    public void CrashShowsTheResultsThatSaveTheRunAndRetryOrHomeFollow()
    {
        Home();
        Play();
        // Two landings score 2 and the high pole pays 5 coins. The crash puts the rider in DYING,
        // and the play screen stays up for at least the first second.
        Run("land", "land", "high", "crash");
        Assert.Equal(RGAME_STATE.DYING, Rider.m_eState);
        Run("tick 1");
        Assert.Equal("play", m_host.Screen());
        Run("tick 3");
        Assert.Equal("results", m_host.Screen());
        // Reaching results saves the run: the highscore becomes 2 and the coin total becomes 5.
        Assert.Equal(2, Db.highscore);
        Assert.Equal(5, Db.TotalCoins);
        GameObject bar = Rider.m_rootResults.GetComponent<RResults>().m_objectProgress;
        // The expected x scale is 23.08 multiplied by 5/50, which is 2.308, compared to two
        // decimal places.
        Assert.Equal(23.08f * 5 / 50, bar.transform.localScale.x, 2);

        Run("tap btn_retry", "tick 0.3");
        Assert.Equal("splash", m_host.Screen());
        // After 0.3 s of the retry splash, the bottom title sprite is fully opaque. Three more
        // seconds start a fresh run in START with the score back at 0.
        Assert.Equal(1f, Rider.m_scriptSplash.m_objectTitleBot.GetComponent<SpriteRenderer>().color.a);
        Run("tick 3");
        Assert.Equal(RGAME_STATE.START, Rider.m_eState);
        Assert.Equal(0, Rider.m_currentScore);

        // A second crash goes through results to home, and the rider returns to the HOME state.
        Run("down btn_right", "crash", "tick 4", "tap btn_home", "tick 3");
        Assert.Equal("home", m_host.Screen());
        Assert.Equal(RGAME_STATE.HOME, Rider.m_eState);
    }

    [Fact]
    public void ShopRidesUnlockedBikesAndSaysWhyALockedOneCannotBeTaken()
    {
        Home();
        Run("click Character ShopButton");
        Assert.Equal("shop", m_host.Screen());
        Text unlock = m_host.Scene.Shop.m_textUnlockLabel;
        // The shop opens on the current bike's name, and a drag of -5 moves it to the next bike.
        Assert.Equal(Rider.m_listCar[0].name, m_host.Scene.Shop.m_carNameText.text);
        Run("drag -5");
        Assert.Equal(Rider.m_listCar[1].name, m_host.Scene.Shop.m_carNameText.text);
        Run("click RShopPopup PlayButton");
        // Play on the second bike only sets the unlock label. The third bike's label gives its
        // score requirement instead.
        Assert.Equal("Not Yet Available To Buy", unlock.text);
        Run("drag -5", "click RShopPopup PlayButton");
        Assert.Equal("Reach 10 Score To Unlock", unlock.text);
        Run("drag 10", "click RShopPopup PlayButton");
        // Dragging 10 and pressing play returns home, and the rider keeps bike 0.
        Assert.Equal("home", m_host.Screen());
        Assert.Equal(0, Rider.m_currentCar);

        // Both the back button and escape close the shop and return home.
        Run("click Character ShopButton", "click RShopPopup BackButton");
        Assert.Equal("home", m_host.Screen());
        Run("click Character ShopButton", "escape");
        Assert.Equal("home", m_host.Screen());

        // The crate shown for a bike already had and left with play leaves the next shop free to
        // select.
        Run("click Character ShopButton");
        // The shop is scrolled to bike 0 directly, not by dragging, before play leaves the shop.
        m_host.Scene.Shop.ScrollToCar(0);
        Run("click RShopPopup PlayButton", "click Character ShopButton", "drag -5");
        Assert.Equal(Rider.m_listCar[1].name, m_host.Scene.Shop.m_carNameText.text);
    }

    [Fact]
    public void ResultsWithEnoughCoinsOpenTheCrateAndPlayBuysTheNextBike()
    {
        Home();
        // With 60 coins earned, the crash leads on its own to the shop with the crate open, with
        // no results screen left on display.
        Db.totalCoinsEarned = 60;
        Play();
        Run("crash", "tick 8");
        Assert.Equal("shop", m_host.Screen());
        Assert.True(m_host.Scene.Shop.m_objectCrate.activeSelf);
        Run("click RShopPopup PlayButton", "tick 3");
        // Opening the crate leaves 10 coins, since TotalCoins is earned less spent (60 − 50). It
        // also unlocks bike 1, and the second play rides that bike.
        Assert.Equal(10, Db.TotalCoins);
        Assert.True(Db.gameCharUnlocked[1]);
        Run("click RShopPopup PlayButton", "tick 3");
        Assert.Equal(1, Rider.m_currentCar);
        Assert.Equal(RGAME_STATE.START, Rider.m_eState);
    }

    [Fact]
    public void ResultsAimAtOneBikeWhenTwoShareTheNextSlot()
    {
        Home();
        RCharacterCar rival = Rider.m_listCar[2];
        // The third bike gets unlock index 0, score 0 and price 40 so that it competes with the
        // first bike for the next slot.
        rival.m_unlockIndex = 0;
        rival.score = 0;
        rival.price = 40;
        RResults results = Rider.m_rootResults.GetComponent<RResults>();
        // An inactive extra panel is appended to the results' panel list. The test checks that it
        // is still hidden after the results have been shown.
        GameObject extra = new GameObject("Panel3");
        extra.SetActive(false);
        results.m_listOrderExecute.Add(extra);
        Play();
        Run("land", "crash", "tick 6");
        Assert.Equal("results", m_host.Screen());
        Assert.Equal(rival, Rider.m_currentCarToBuy);
        Assert.False(extra.activeSelf);
    }

    [Fact]
    public void PauseSoundAboutAndTunerSettings()
    {
        Home();
        Play();
        Run("tap btn_pause");
        // Pausing stops game time, and resuming sets it to 1.45, which is the play speed. The
        // "pause" command and escape give the same round trip.
        Assert.Equal(0f, Time.timeScale);
        Run("tap btn_play_pause");
        Assert.Equal(1.45f, Time.timeScale, 3);
        Run("pause");
        Assert.Equal("pause", m_host.Screen());
        Run("escape");
        Assert.Equal("play", m_host.Screen());
        Assert.Equal(1.45f, Time.timeScale, 3);

        Run("crash", "tick 4", "tap btn_home", "tick 3", "click Character SFXButton");
        // The SFX button turns off soundEnabled and mutes every AudioSource on the audio manager.
        // Pressing it again turns sound back on, and btn_sfx turns it off again.
        Assert.False(Db.soundEnabled);
        Assert.True(Singleton<OAudioMgr>.Instance.GetComponents<AudioSource>().All(source => source.mute));
        Run("click Character SFXButton");
        Assert.True(Db.soundEnabled);
        Run("tap btn_sfx");
        Assert.False(Db.soundEnabled);

        Run("tap btn_about");
        Assert.Equal("about", m_host.Screen());
        // The backdoor's earn button adds 100 coins only while the about screen is open. After
        // going back home, the same click adds nothing.
        int coins = Db.TotalCoins;
        EngineHost.Loop.ClickGUI("Backdoor");
        EngineHost.Loop.ClickGUI(" Earn 100 coin");
        Assert.Equal(coins + 100, Db.TotalCoins);
        Run("tap btn_about_back");
        Assert.Equal("home", m_host.Screen());
        EngineHost.Loop.ClickGUI(" Earn 100 coin");
        Assert.Equal(coins + 100, Db.TotalCoins);

        // Raising the play speed on the tuner multiplies the next run's time scale by 1.1, so 1.45
        // × 1.1 = 1.595. The torque step is not checked here.
        Run("tap btn_tuner", "tap playspeed_up", "tap torque_up", "tap btn_back");
        Assert.Equal("home", m_host.Screen());
        Run("tap btn_play");
        Run("tap btn_pause", "tap btn_play_pause");
        Assert.Equal(1.45f * 1.1f, Time.timeScale, 3);
    }

    [Fact]
    public void LevelZonesFollowTheIndexAgainstTheHighscoreAndTheDrawAdmitsChunksPastTheirHighscores()
    {
        Home();
        // The ten home pieces plus four batches of five make 30 cached pieces. Sampling indexes 0,
        // 5, …, 25 gives one type for each zone of five.
        for (int i = 0; i < 4; i++) Level.InstantiateLevel(5);
        string[] types = Level.m_listPlatformCache.Select(p => p.name.Substring(9)).ToArray();
        Assert.Equal(new[] { "pole", "box", "curve", "gap", "rotate", "pole" }, Enumerable.Range(0, 6).Select(zone => types[zone * 5]).ToArray());

        // Below the highscore of 19 every chunk is drawn: box and rotate are admitted, gap and curve not yet.
        Db.highscore = 19;
        System.Collections.Generic.HashSet<string> drawn = new System.Collections.Generic.HashSet<string>();
        for (int run = 0; run < 10; run++)
        {
            Level.Reset();
            // Ten resets collect every piece type drawn, which lowers the chance that an admitted
            // type is missed by luck.
            drawn.UnionWith(Level.m_listPlatformCache.Select(p => p.name.Substring(9)));
        }
        Assert.Equal(new[] { "box", "pole", "rotate" }, drawn.OrderBy(t => t).ToArray());

        // The smallest obstacles take 0.8 of the difficulty factor, which falls with the index and
        // the highscore: 1.3 - (index / 200 + 0.5 * 19 / 50).
        int k = Enumerable.Range(0, 10).OrderBy(i => Level.m_listPlatformCache[i].transform.localScale.x).First();
        // For example, with k = 0 the expected scale is 0.8 × (1.3 − 0.19) = 0.888, because 0.5 ×
        // 19 / 50 = 0.19.
        Assert.Equal(0.8f * (1.3f - (k / 200f + 0.5f * 19 / 50f)), Level.m_listPlatformCache[k].transform.localScale.x, 3);
    }

    [Fact]
    public void SimulatedTutorialStepsThroughItsHintsWithTheBikeAndLoopsBack()
    {
        Home();
        SimulatedTutorialAnimator tutorial = m_host.Scene.SimulatedTutorial;
        // The demo is activated, reset and started by hand, and the first hint appears at once.
        tutorial.gameObject.SetActive(true);
        tutorial.Reset();
        tutorial.PlayTutorial();
        Assert.Equal("hold to accelerate", tutorial.m_labelTutorial.GetComponent<TextMesh>().text);
        // The rider's fields are set directly so that each 0.1 s tick sees the state the demo
        // waits for. Accelerating while airborne moves the demo to phase 1, and landing changes
        // the hint.
        Rider.m_isTutorial = true;
        Rider.m_eState = RGAME_STATE.ACCELERATE;
        Rider.m_isGrounded = 0;
        Run("tick 0.1");
        Assert.Equal(1, tutorial.tutorialPhase);
        Rider.m_isGrounded = 1;
        Run("tick 0.1");
        Assert.Equal("slide back to gain more speed", tutorial.m_labelTutorial.GetComponent<TextMesh>().text);
        for (int step = 0; step < 4; step++)
        {
            Rider.m_eState = RGAME_STATE.ACCELERATE;
            // Four ticks alternate between airborne and grounded. They bring the phase back to 0,
            // show the play button, hide the on-screen buttons and leave the time scale at 1.35.
            Rider.m_isGrounded = step % 2;
            Run("tick 0.1");
        }
        Assert.Equal(0, tutorial.tutorialPhase);
        Assert.True(tutorial.m_objectPlayButton.activeSelf);
        Assert.False(tutorial.m_objectOnScreenButtons.activeSelf);
        Assert.Equal(1.35f, Time.timeScale);

        // Reset stops the looping demo and its pending calls.
        tutorial.Reset();
        Run("tick 1");
        Assert.Equal(0, tutorial.tutorialPhase);
        // A tick after Reset leaves the phase at 0 and the acceleration renderer at an alpha of
        // 0.4.
        Assert.Equal(0.4f, tutorial.m_rendererAcc.color.a);
    }
}
