/*
 * Builds the whole game scene in code. Build makes an inactive Scene root and lays out the level,
 * camera, bike, scenery, HUD, screens, shop, results, tuner and a rock. It writes each created
 * object into the fields of RCharacter and the popups that use it, and activates the root only at
 * the end. Small helpers create named nodes and components, and the names matter, because BikeHost
 * looks buttons and poles up by name. The public fields hand the host the objects it drives and
 * inspects.
 */
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

// The host's part: the game's scene built in code, as the Unity scene would hold it. Art and sounds
// are blank placeholders. Built under an inactive root, wired, then activated.
public class BikeScene
{
    public GameObject Root;
    public RCharacter Character;
    public RLevelManager Level;
    /// <summary>
    /// WheelBack and Head are where BikeHost sends simulated contacts; StartGround, the poles and
    /// Rock are what they touch.
    /// </summary>
    public GameObject WheelBack;
    public GameObject Head;
    public GameObject StartGround;
    public GameObject Rock;
    public OGameMgr GameMgr;
    public RShopPopup Shop;
    /// <summary>
    /// The shop's scroll handler and content node are kept so the drag command can reach them
    /// without a lookup.
    /// </summary>
    public ScrollHandler ShopScroll;
    public GameObject ShopContent;
    public STunerPopup Tuner;
    public SimulatedTutorialAnimator SimulatedTutorial;

    /// <summary>
    /// One name per platform type. BuildLevel reads type 1 as index 0, so each index is the type
    /// minus one.
    /// </summary>
    static readonly string[] s_platformNames = { "platform_pole", "platform_gap", "platform_curve", "platform_tilt", "platform_rotate", "platform_box" };

    /// <summary>
    /// A node made inactive stays inactive even after its parent activates. SetParent with false
    /// keeps the new node's local position at zero under its parent.
    /// </summary>
    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (!active) go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A label node carries a TextMesh and a Renderer beside its OLabel.
    /// </summary>
    static OLabel Label(string name, GameObject parent)
    {
        GameObject go = Node(name, parent);
        go.AddComponent<TextMesh>();
        go.AddComponent<Renderer>();
        return go.AddComponent<OLabel>();
    }

    /// <summary>
    /// The button id equals the object name, the same name that BikeHost's down, up and tap
    /// commands pass to Find.
    /// </summary>
    static T Button<T>(string name, GameObject parent) where T : OButton
    {
        T button = Add<T>(name, parent);
        button.m_buttonId = name;
        button.gameObject.AddComponent<Collider2D>();
        return button;
    }

    static OButton Button(string name, GameObject parent) { return Button<OButton>(name, parent); }
    static Text UIText(string name, GameObject parent) { return Add<Text>(name, parent); }
    static Image UIImage(string name, GameObject parent) { return Add<Image>(name, parent); }
    /// <summary>
    /// Art and sounds are empty objects that carry only a name.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }
    static AudioClip Sound(string name) { return new AudioClip { name = name }; }
    static Color Rgb(float r, float g, float b) { return new Color(r, g, b, 1f); }
    /// <summary>
    /// Three points at x 5, 6 and 7, all at height y; for example, Offsets(-2f) gives (5, -2), (6,
    /// -2) and (7, -2).
    /// </summary>
    static List<Vector2> Offsets(float y) { return new List<Vector2> { new Vector2(5f, y), new Vector2(6f, y), new Vector2(7f, y) }; }

    public static BikeScene Build()
    {
        BikeScene s = new BikeScene();
        // The root starts inactive, so nothing below it becomes active until every reference has
        // been set at the end of Build.
        GameObject root = s.Root = Node("Scene", null, false);
        Node("OGRoot", root).AddComponent<OGRoot>();
        BuildLevel(s, root);

        GameObject camera = Node("Main Camera", root);
        // Ten units back along z. CFollowCamera later changes only x, so this z and y stay as set.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Camera cam = camera.AddComponent<Camera>();
        CFollowCamera follow = camera.AddComponent<CFollowCamera>();

        GameObject bike = Node("Character", root);
        RCharacter c = s.Character = bike.AddComponent<RCharacter>();
        // The camera follows the bike's x, with m_offsetX left at 0.
        follow.m_target = bike;
        c.m_cameraMain = cam;
        bike.AddComponent<Rigidbody2D>();
        bike.AddComponent<Collider2D>();
        c.m_wheeljointBack = bike.AddComponent<WheelJoint2D>();
        c.m_wheeljointFront = bike.AddComponent<WheelJoint2D>();
        // CharacterStart sits 1.5 above the root as a sibling of the bike, not a child. BikeHost's
        // Settle compares the bike's position with it.
        c.m_rootCharacter = Node("CharacterStart", root);
        c.m_rootCharacter.transform.localPosition = new Vector3(0, 1.5f, 0);
        // Head carries the die checker that the crash command's collision with Rock reaches.
        s.Head = Node("Head", bike);
        s.Head.AddComponent<Collider2D>();
        s.Head.AddComponent<CPlayerDieChecker>();
        // The back wheel takes every ground and pole contact the host simulates; its CWheelChecker
        // gets the color (1, 0.8, 0).
        s.WheelBack = Node("WheelBack", bike);
        c.m_rigidbodyWheel = s.WheelBack.AddComponent<Rigidbody2D>();
        s.WheelBack.AddComponent<Collider2D>();
        s.WheelBack.AddComponent<CWheelChecker>().m_colorCurrency = Rgb(1, 0.8f, 0);
        c.m_wheelBack = s.WheelBack.AddComponent<WheelCollider>();
        GameObject wheelFront = Node("WheelFront", bike);
        c.m_rigidbodyWheelFront = wheelFront.AddComponent<Rigidbody2D>();
        c.m_wheelFront = wheelFront.AddComponent<WheelCollider>();
        // RootBack and RootFront at (-1, -0.8) and (1, -0.8) match the back and front anchors
        // every car gets below.
        c.m_objectRootBack = Node("RootBack", bike);
        c.m_objectRootBack.transform.localPosition = new Vector3(-1, -0.8f, 0);
        c.m_objectRootFront = Node("RootFront", bike);
        c.m_objectRootFront.transform.localPosition = new Vector3(1, -0.8f, 0);
        c.m_rendererCar = Add<SpriteRenderer>("Body", bike);
        c.m_particleWheel = Add<ParticleSystem>("WheelDust", s.WheelBack);
        c.m_objectAura = Add<SpriteRenderer>("Aura", bike).gameObject;
        c.m_objectPerfectStar = Add<SpriteRenderer>("PerfectStar", bike).gameObject;
        c.m_labelPerfect = Label("LabelPerfect", root);

        string[] carNames = { "Scooter", "Chopper", "Dirt Bike" };
        // Taken by index with carNames: only the second car has a price (50), and only the third
        // has a score (10).
        int[] prices = { 0, 50, 0 };
        int[] scores = { 0, 0, 10 };
        for (int i = 0; i < carNames.Length; i++)
        {
            RCharacterCar car = Add<RCharacterCar>(carNames[i], bike);
            car.spriteCar = Art(carNames[i]);
            car.wheelback = c.m_rigidbodyWheel;
            car.wheelfront = c.m_rigidbodyWheelFront;
            car.rootWheelBackPosition = c.m_objectRootBack;
            car.rootWheelFrontPosition = c.m_objectRootFront;
            car.backAnchor = new Vector2(-1, -0.8f);
            car.frontAnchor = new Vector2(1, -0.8f);
            // Speed grows more negative with each car: -1500, -1750, -2000.
            car.speed = -1500f - 250f * i;
            car.price = prices[i];
            car.score = scores[i];
            // The unlock order of the results screen's progress bar; the starter bike is not in it.
            car.m_unlockIndex = i - 1;
            // With i from 0, the unlock indices come out -1, 0 and 1.
            c.m_listCar.Add(car);
        }

        // Three bike colors and three background looks are added side by side. The colors run (0,
        // 0.5, 0.8), (0.2, 0.5, 0.8) and (0.4, 0.5, 0.8). Only the third look is dark, and its sun
        // sits lowest, at y 4 against 6 and 5.
        for (int i = 0; i < 3; i++)
        {
            c.m_listColor.Add(Rgb(0.2f * i, 0.5f, 0.8f));
            RBackgroundColorData look = new RBackgroundColorData();
            look.m_colorBG = Rgb(0.3f * i, 0.6f, 0.9f);
            look.spriteForegroundObject = Art("foreground" + i);
            look.spriteBackgroundObject = Art("background" + i);
            look.spriteCloudObjectLow = Art("cloud" + i);
            look.spriteCloudObjectHigh = Art("highcloud" + i);
            look.isDark = i == 2;
            look.m_positionSun = new Vector3(4, 6 - i, 0);
            c.m_dataBGColor.Add(look);
        }
        GameObject scenery = Node("Scenery", root);
        c.m_objectSun = Node("Sun", scenery);
        c.m_bgobjectsMountains.Add(Add<SpriteRenderer>("Mountains", scenery));
        c.m_bgobjectsMountains2.Add(Add<SpriteRenderer>("MountainsBack", scenery));
        c.m_bgobjectsSun.Add(c.m_objectSun.AddComponent<SpriteRenderer>());
        c.m_bgobjectsOcean.Add(Add<SpriteRenderer>("Ocean", scenery));
        c.m_rendererForeground1 = Add<SpriteRenderer>("Foreground1", scenery);
        c.m_rendererForeground2 = Add<SpriteRenderer>("Foreground2", scenery);
        c.m_rendererBackground1 = Add<SpriteRenderer>("Background1", scenery);
        c.m_rendererBackground2 = Add<SpriteRenderer>("Background2", scenery);
        c.m_rendererCloud1 = Add<SpriteRenderer>("Cloud1", scenery);
        c.m_rendererCloud2 = Add<SpriteRenderer>("Cloud2", scenery);
        c.m_rendererCloud3 = Add<SpriteRenderer>("Cloud3", scenery);
        c.m_rendererCloud4 = Add<SpriteRenderer>("Cloud4", scenery);
        c.m_rendererHighCloud1 = Add<SpriteRenderer>("HighCloud1", scenery);
        c.m_rendererHighCloud2 = Add<SpriteRenderer>("HighCloud2", scenery);
        c.m_rendererLand1 = Add<SpriteRenderer>("Land1", scenery);
        c.m_rendererLand2 = Add<SpriteRenderer>("Land2", scenery);
        c.m_rendererVignette = Add<SpriteRenderer>("Vignette", scenery);
        c.m_rendererBG = Add<SpriteRenderer>("BG", scenery);
        c.m_objectBG = Add<FJGradualColorChanger>("BGColor", scenery);
        // Two parallax layers hold the camera object, at speeds 0.3 and 0.7.
        for (int i = 0; i < 2; i++)
        {
            Parallaxer layer = Add<Parallaxer>("Parallax" + i, scenery);
            layer.m_objectCamera = camera;
            layer.m_speed = 0.3f + 0.4f * i;
            c.m_listParallax.Add(layer);
        }

        // The splash and the results screen reuse some of these clips rather than making their
        // own.
        c.m_audioScore = Sound("score");
        c.m_audioScoreUp = Sound("score_up");
        c.m_audioAccelerate = Sound("accelerate");
        c.m_audioDie = Sound("die");
        c.m_audioButton = Sound("button");
        c.m_audioScore2 = Sound("coin");
        c.m_audioNextLevel = Sound("next_level");
        c.m_audioShow = Sound("show");
        c.m_audioOceans = Sound("oceans");

        // Play screen: score, style coins, flag, pause button, on-screen buttons, tutorials.
        GameObject hud = Node("Hud", root);
        c.m_rootScore = Node("ScoreRoot", hud);
        c.m_labelScore = Label("LabelScore", c.m_rootScore);
        c.m_labelScore2 = Label("LabelScore2", hud);
        c.m_labelBestScore = Label("LabelBestScore", hud);
        c.m_labelStyle = Label("LabelStyle", hud);
        c.m_labelStartBest = Label("LabelStartBest", hud);
        c.m_labelStartStyleBest = Label("LabelStartStyleBest", hud);
        c.m_objectFlag = Node("Flag", hud);
        c.m_objectGameButton = Node("GameButton", hud);
        c.m_objectPause = Node("PauseButton", hud);
        Button("btn_pause", c.m_objectPause);
        // The pause screen and all three tutorial popups start hidden; the rest of the HUD starts
        // active.
        c.m_rootPause = Node("PauseScreen", hud, false);
        Button("btn_play_pause", c.m_rootPause);
        c.m_rootOnScreenButtons = Node("OnScreenButtons", hud);
        Button("btn_left", c.m_rootOnScreenButtons);
        Button("btn_right", c.m_rootOnScreenButtons);
        c.m_rendererAcc = Add<SpriteRenderer>("Acc", c.m_rootOnScreenButtons);
        c.m_rendererBrake = Add<SpriteRenderer>("Brake", c.m_rootOnScreenButtons);
        c.m_objectTutorial = Node("TutorialHint", hud);
        c.m_objectTip = Node("Tip", hud);
        c.m_objectNewUnlock = Node("NewUnlock", hud);
        c.m_objectTutorialPopup = Node("TutorialPopup", hud, false);
        c.m_objectAnimatedTutorialPopup = Node("AnimatedTutorial", hud, false);
        TutorialAnimator pages = c.m_objectAnimatedTutorialPopup.AddComponent<TutorialAnimator>();
        // Three page nodes, TutorialPage0 to TutorialPage2, under the animated tutorial popup.
        for (int i = 0; i < 3; i++) pages.m_listPages.Add(Node("TutorialPage" + i, c.m_objectAnimatedTutorialPopup));
        Button("btn_play_tutorial", c.m_objectAnimatedTutorialPopup);
        Button("btn_play_tutorial_back", c.m_objectAnimatedTutorialPopup);
        c.m_objectSimulatedTutorialPopup = Node("SimulatedTutorial", hud, false);
        // Also stored on BikeScene, so the host can reach the simulated tutorial without a lookup.
        SimulatedTutorialAnimator sim = s.SimulatedTutorial = c.m_objectSimulatedTutorialPopup.AddComponent<SimulatedTutorialAnimator>();
        sim.m_labelTutorial = Label("LabelTutorial", c.m_objectSimulatedTutorialPopup);
        sim.m_rendererAcc = Add<SpriteRenderer>("SimAcc", c.m_objectSimulatedTutorialPopup);
        sim.m_rendererBrake = Add<SpriteRenderer>("SimBrake", c.m_objectSimulatedTutorialPopup);
        sim.m_objectHand = Node("Hand", c.m_objectSimulatedTutorialPopup);
        sim.m_objectOnScreenButtons = Node("SimButtons", c.m_objectSimulatedTutorialPopup);
        sim.m_objectPlayButton = Node("SimPlay", c.m_objectSimulatedTutorialPopup);

        // Screens: splash, home, results, about.
        GameObject home = c.m_rootHome = Node("Home", root, false);
        // Home starts hidden, so Find cannot see these buttons until it shows. btn_rate appears
        // again on the results screen.
        foreach (string name in new[] { "btn_play", "btn_about", "btn_rate", "btn_tuner", "btn_shop", "btn_tutorial_home" }) Button(name, home);
        c.m_toggleSFX = Button<OSpriteToggleButton>("btn_sfx", home);
        // The home and results sound toggles both start switched on.
        c.m_toggleSFX.m_isToggled = true;
        c.m_imageSFX = UIImage("SFXImage", home);
        c.m_spriteSFXON = Art("sfx_on");
        c.m_spriteSFXOFF = Art("sfx_off");

        GameObject splash = c.m_rootSplash = Node("Splash", root, false);
        // The splash holds Home and shares the character's accelerate and show clips.
        RSplash rs = c.m_scriptSplash = splash.AddComponent<RSplash>();
        rs.m_rootHome = home;
        rs.m_objectTitleTop = Add<SpriteRenderer>("TitleTop", splash).gameObject;
        rs.m_objectTitleBot = Add<SpriteRenderer>("TitleBot", splash).gameObject;
        rs.m_objectBG = Add<SpriteRenderer>("SplashBG", splash).gameObject;
        rs.m_listColors.AddRange(new[] { Rgb(1, 0.8f, 0.2f), Rgb(0.2f, 0.7f, 1), Rgb(0.9f, 0.3f, 0.4f) });
        rs.m_audioStart = Sound("start");
        rs.m_audioAccelerate = c.m_audioAccelerate;
        rs.m_audioShow = c.m_audioShow;

        GameObject about = c.m_rootAbout = Node("About", root, false);
        Button("btn_about_back", about);

        // The manager node is active, while the shop and tuner below it start hidden.
        GameObject mgr = Node("OGameMgr", root);
        s.GameMgr = mgr.AddComponent<OGameMgr>();
        Node("SGameScene", mgr).AddComponent<SGameScene>();
        // The shop is built before the results because RResults takes it as m_scriptShop.
        s.Shop = c.m_scriptShop = BuildShop(s, mgr, camera, home);
        BuildResults(c, root, s.Shop);
        s.Tuner = c.m_scriptTunerPopup = Add<STunerPopup>("STunerPopup", mgr, false);
        s.Tuner.m_labelValues = Label("TunerValues", s.Tuner.gameObject);
        // Each of the five settings starts at 1 and gets an up and a down button, such as
        // torque_up and torque_down.
        foreach (string name in new[] { "playspeed", "torque", "rotation", "width", "height" })
        {
            s.Tuner.m_listNames.Add(name);
            s.Tuner.m_listValues.Add(1f);
            Button(name + "_up", s.Tuner.gameObject);
            Button(name + "_down", s.Tuner.gameObject);
        }
        Button("btn_back", s.Tuner.gameObject);

        // An obstacle to crash into.
        s.Rock = Node("Rock", root);
        // This tag sets the rock apart from the poles, which are tagged Obstacle and ObstacleHigh.
        s.Rock.tag = "ObstacleDie";
        s.Rock.AddComponent<Collider2D>();

        // Nodes created with active false, such as Home, Splash or Results, stay hidden after
        // this.
        root.SetActive(true);
        return s;
    }

    /// <summary>
    /// Fills the level manager: one single-prefab platform per name, tuning entries per type value,
    /// one combination chunk for each of five types, and short difficulty, obstacle and color
    /// tables.
    /// </summary>
    static void BuildLevel(BikeScene s, GameObject root)
    {
        RLevelManager level = s.Level = Add<RLevelManager>("LevelManager", root);
        level.m_rootStart = Node("Start", level.gameObject);
        // StartGround is the object Settle reports the back wheel resting on.
        s.StartGround = Node("StartGround", level.gameObject);
        s.StartGround.AddComponent<Collider2D>();
        // Type runs from 1 to 6, so the lookup reads indices 0 to 5. Each platform's difficulty
        // list holds just that one prefab.
        for (int type = 1; type <= s_platformNames.Length; type++)
        {
            RPLATFORM platform = new RPLATFORM();
            platform.m_listDifficulty = new List<GameObject> { Platform(s_platformNames[type - 1]) };
            level.m_listPlatform.Add(platform);
        }
        // This loop starts at 0 and runs to 6, so it adds seven tuning entries, one more than
        // there are platforms.
        for (int type = 0; type <= s_platformNames.Length; type++)
        {
            ROBSTACLEPOSITIONTUNING tuning = new ROBSTACLEPOSITIONTUNING();
            tuning.obstacleType = (RPLATFORM_TYPE)type;
            // Heights by band are up 2, mid 0, down -2 and superdown -4. Each Random list sits one
            // unit above its band: 3, 1, -1 and -3.
            tuning.m_listUp = Offsets(2f);
            tuning.m_listUpRandom = Offsets(3f);
            tuning.m_listMid = Offsets(0f);
            tuning.m_listMidRandom = Offsets(1f);
            tuning.m_listDown = Offsets(-2f);
            tuning.m_listDownRandom = Offsets(-1f);
            tuning.m_listSuperdown = Offsets(-4f);
            tuning.m_listSuperdownRandom = Offsets(-3f);
            level.m_listPlatformTuning.Add(tuning);
        }
        // No chunk is added for TILT; POLE, BOX, CURVE, GAP and ROTATE get one each.
        level.m_listPlatformChunkPoleCombinations.Add(Chunk(RPLATFORM_TYPE.POLE));
        level.m_listPlatformChunkBoxCombinations.Add(Chunk(RPLATFORM_TYPE.BOX));
        level.m_listPlatformChunkCurveCombinations.Add(Chunk(RPLATFORM_TYPE.CURVE));
        level.m_listPlatformChunkGapCombinations.Add(Chunk(RPLATFORM_TYPE.GAP));
        level.m_listPlatformChunkRotateCombinations.Add(Chunk(RPLATFORM_TYPE.ROTATE));
        level.m_listDifficulty.AddRange(new[] { 0, 1, 2 });
        level.m_listHeightType.Add(0);
        level.m_listObstacleDifficulty.AddRange(new[] { 0, 1, 2, 1 });
        level.m_listObstacleSize.AddRange(new[] { 0, 1, 2, 3 });
        level.m_listObstacleDistance.AddRange(new[] { 0, 1, 2, 3 });
        level.m_listPlatformColors.AddRange(new[] { Rgb(1, 0.5f, 0.2f), Rgb(0.3f, 0.8f, 0.4f), Rgb(0.4f, 0.5f, 1) });
    }

    // A platform prefab: landing pole (tag Obstacle), high pole (tag ObstacleHigh), landing effect,
    // flag, the end where the next piece starts and the top of the gap.
    static GameObject Platform(string name)
    {
        // Prefabs have no parent and start inactive, so they sit outside the Scene root and are
        // not part of the active tree.
        GameObject prefab = Node(name, null, false);
        RPlatformChunk chunk = prefab.AddComponent<RPlatformChunk>();
        chunk.m_rootEnd = Node("End", prefab);
        // End is 2 units to the right of the prefab's origin.
        chunk.m_rootEnd.transform.localPosition = new Vector3(2f, 0, 0);
        chunk.m_rootTopGap = Node("TopGap", prefab);
        chunk.m_rootCoinSpawn = Node("CoinSpawn", prefab);
        chunk.m_objectFlag = Node("Flag", prefab, false);
        chunk.m_rendererLandingPoleEffect = Add<SpriteRenderer>("PoleEffect", prefab);
        // The landing pole is named Pole and sits on the prefab root. The high pole is named
        // HighPole and sits under TopGap. These are the names BikeHost's land and high commands
        // search for.
        foreach (string pole in new[] { "Obstacle", "ObstacleHigh" })
        {
            GameObject go = Node(pole == "Obstacle" ? "Pole" : "HighPole", pole == "Obstacle" ? prefab : chunk.m_rootTopGap);
            go.tag = pole;
            go.AddComponent<Collider2D>();
            // NextPole finds the poles of a piece through these redirects.
            go.AddComponent<RPlatformChunkRedirect>().scriptPlatformChunk = chunk;
            // Only the landing pole gets a sprite renderer.
            if (pole == "Obstacle") chunk.m_rendererLandingPole = go.AddComponent<SpriteRenderer>();
        }
        // Registered as an asset under its platform name.
        Loop.AddAsset(name, prefab);
        return prefab;
    }

    static RCHUNK Chunk(RPLATFORM_TYPE type)
    {
        // Three obstacles, all of the given type. Only the third takes a random rotation; the
        // first two stay at ROT_0.
        RCHUNK chunk = new RCHUNK();
        chunk.m_listObstacles = new List<RCHUNKOBSTACLE>();
        for (int i = 0; i < 3; i++)
        {
            RCHUNKOBSTACLE obstacle = new RCHUNKOBSTACLE();
            obstacle.type = type;
            obstacle.rotationType = i == 2 ? RCHUNKOBSTACLE_ROTATION.RANDOM : RCHUNKOBSTACLE_ROTATION.ROT_0;
            obstacle.distanceType = RCHUNKOBSTACLE_DISTANCE.CONTROLLEDRANDOM;
            obstacle.heightType = RCHUNKOBSTACLE_HEIGHT.CONTROLLEDRANDOM;
            obstacle.scaleType = RCHUNKOBSTACLE_SIZE.CONTROLLEDRANDOM;
            obstacle.gapDistanceType = RCHUNKOBSTACLE_SIZE.RANDOM;
            chunk.m_listObstacles.Add(obstacle);
        }
        return chunk;
    }

    static RShopPopup BuildShop(BikeScene s, GameObject mgr, GameObject camera, GameObject home)
    {
        // The shop starts hidden under the manager node.
        RShopPopup shop = Add<RShopPopup>("RShopPopup", mgr, false);
        GameObject go = shop.gameObject;
        GameObject rect = Node("ScrollRect", go);
        rect.AddComponent<ScrollRect>();
        s.ShopScroll = rect.AddComponent<ScrollHandler>();
        s.ShopScroll.m_scriptShop = shop;
        shop.m_objectScrollRect = rect;
        shop.m_objectScroll = s.ShopContent = Node("ScrollContent", rect);
        for (int i = 0; i < 3; i++)
        {
            ShopButton b = Add<ShopButton>("ShopButton" + i, shop.m_objectScroll);
            // Buttons sit at x 0, 5 and 10, the spacing that BikeHost's drag moves across.
            b.transform.localPosition = new Vector3(5f * i, 0, 0);
            b.container = b.gameObject.AddComponent<Image>();
            b.text = UIText("Text", b.gameObject);
            b.textName = UIText("Name", b.gameObject);
            b.body = UIImage("Body", b.gameObject);
            b.wheelback = UIImage("WheelBack", b.gameObject);
            // Both wheel images carry a Rotater.
            b.wheelback.gameObject.AddComponent<Rotater>();
            b.wheelfront = UIImage("WheelFront", b.gameObject);
            b.wheelfront.gameObject.AddComponent<Rotater>();
            b.star = UIImage("Star", b.gameObject);
            shop.m_listDefault.Add(b);
        }
        // Besides the camera and Home, the shop gets plain nodes for each part of its layout, all
        // active under the hidden shop.
        shop.m_objectCamera = camera;
        shop.m_objectHome = home;
        shop.m_objectResults = Node("ResultsWorld", go);
        shop.m_objectHomeUI = Node("HomeUI", go);
        shop.m_objectResultsUI = Node("ResultsUI", go);
        shop.m_objectToBuy = Node("ToBuy", go);
        shop.m_objectToScore = Node("ToScore", go);
        shop.m_objectLocked = Node("Locked", go);
        shop.m_objectBackButton = Node("BackButton", go);
        shop.m_objectPlayButton = Node("PlayButton", go);
        shop.m_objectScrollShop = Node("ScrollShop", go);
        shop.m_objectCrate = Add<SpriteRenderer>("Crate", go).gameObject;
        shop.m_objectNewBike = Node("NewBike", go);
        shop.m_objectNewBikeParticle = Node("NewBikeParticle", go);
        shop.m_objectBuy = Node("Buy", go);
        shop.m_objectParticle = Node("Particle", go);
        shop.m_objectBack = Node("Back", go);
        shop.m_titleText = UIText("Title", go);
        shop.m_carNameText = UIText("CarName", go);
        shop.m_textUnlockLabel = UIText("UnlockLabel", go);
        shop.m_labelNewUnlock = UIText("NewUnlockLabel", go);
        shop.m_buttonBuy = UIImage("BuyButton", go);
        shop.m_labelPrice = Label("Price", go);
        shop.m_labelScore = Label("Score", go);
        shop.m_disabledMaterial = new Material { name = "disabled" };
        shop.m_spriteBuy = Art("buy");
        shop.m_spriteUse = Art("use");
        shop.m_spriteScore = Art("score");
        shop.m_audioUnlock = Sound("unlock");
        shop.m_audioCharge = Sound("charge");
        shop.m_audioBox = Sound("box");
        shop.m_audioBreakBox = Sound("break_box");
        shop.m_audioDrop = Sound("drop");
        return shop;
    }

    static void BuildResults(RCharacter c, GameObject root, RShopPopup shop)
    {
        // The results screen starts hidden, and so do its three panels.
        GameObject go = c.m_rootResults = Node("Results", root, false);
        RResults r = go.AddComponent<RResults>();
        r.m_scriptShop = shop;
        r.m_bg = Add<SpriteRenderer>("ResultsBG", go).gameObject;
        r.m_listColors.AddRange(new[] { Rgb(1, 0.8f, 0.2f), Rgb(0.2f, 0.7f, 1), Rgb(0.9f, 0.3f, 0.4f) });
        r.m_objectUnlocked = Node("Unlocked", go);
        r.m_animatorObject = Add<ObjectAnimator>("UnlockedAnimator", r.m_objectUnlocked);
        for (int i = 0; i < 3; i++) r.m_listOrderExecute.Add(Node("Panel" + i, go, false));
        // Panel 1 holds the progress and unlock roots; panel 2 holds the buttons; panel 0 stays
        // empty.
        r.m_objectProgressRoot = Node("ProgressRoot", r.m_listOrderExecute[1]);
        r.m_objectProgress = Node("ProgressBar", r.m_objectProgressRoot);
        r.m_objectUnlockRoot = Node("UnlockRoot", r.m_listOrderExecute[1]);
        r.m_labelToGo = Label("LabelToGo", r.m_objectProgressRoot);
        r.m_labelPrice = Label("LabelPrice", r.m_objectProgressRoot);
        r.m_rendererCar = Add<SpriteRenderer>("NextCar", r.m_objectProgressRoot);
        // Shares the character's show clip; the currency and complete clips are new.
        r.m_audioShow = c.m_audioShow;
        r.m_audioCurrency = Sound("currency");
        r.m_audioCompleteProgress = Sound("complete");
        GameObject buttons = r.m_listOrderExecute[2];
        foreach (string name in new[] { "btn_retry", "btn_home", "btn_share", "btn_rate" }) Button(name, buttons);
        // The results screen has its own sound toggle, stored on the character beside the home
        // one.
        c.m_toggleSFXResults = Button<OSpriteToggleButton>("btn_sfx_results", buttons);
        c.m_toggleSFXResults.m_isToggled = true;
        c.m_labelResultsStyle = Label("LabelResultsStyle", go);
        c.m_labelResultsStyleBest = Label("LabelResultsStyleBest", go);
    }
}
