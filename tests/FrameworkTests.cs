/*
 * Exercises the O framework and several game components on the stub engine, driving them through
 * EngineHost.Loop with frames, seconds of simulated time, presses, releases, keys, pauses and
 * trigger contacts. Small helpers build active or inactive GameObjects, add buttons and list the
 * AudioSources on OAudioMgr.Instance, so audio checks count the channels playing a given clip
 * rather than inspecting the manager. HeardScene and HeardPopup write each callback they get into
 * one static list, which the constructor empties so every test starts with no entries.
 */
using System.Collections.Generic;
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

// The O framework as the game's scripts use it: popups, buttons, audio, pooling and the camera.
public class FrameworkTests : SceneTest
{
    /// <summary>
    /// One list for both recorders keeps scene and popup callbacks in a single order; being static,
    /// it outlives each test instance.
    /// </summary>
    static readonly List<string> s_heard = new List<string>();

    class HeardScene : OGameScene
    {
        public override void OnButtonDown(OButton button) { s_heard.Add("scene down " + button.m_buttonId); }
        public override void OnButtonUp(OButton button) { s_heard.Add("scene up " + button.m_buttonId); }
        public override void OnKeycodeEscape() { s_heard.Add("scene escape"); }
        public override void OnScenePause(bool paused) { s_heard.Add("scene pause " + paused); }
    }

    class HeardPopup : OPopupScene
    {
        /// <summary>
        /// Also records OnEnable, so showing the popup leaves a "popup shown" entry ahead of its
        /// input.
        /// </summary>
        public override void OnEnable() { s_heard.Add("popup shown"); }
        public override void OnButtonDown(OButton button) { s_heard.Add("popup down " + button.m_buttonId); }
        public override void OnButtonUp(OButton button) { s_heard.Add("popup up " + button.m_buttonId); }
        public override void OnKeycodeEscape() { s_heard.Add("popup escape"); }
        public override void OnScenePause(bool paused) { s_heard.Add("popup pause " + paused); }
    }

    public FrameworkTests() { s_heard.Clear(); }

    static GameObject Node(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // SetActive runs before parenting, so a node made with active false stays hidden under an
        // active parent; worldPositionStays false leaves its local values as they are.
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    static OButton Button(string id, GameObject parent)
    {
        OButton button = Node(id, parent).AddComponent<OButton>();
        // Name and m_buttonId both carry the id; the recorders print m_buttonId.
        button.m_buttonId = id;
        return button;
    }

    static AudioSource[] Channels() { return OAudioMgr.Instance.GetComponents<AudioSource>(); }
    /// <summary>
    /// Counts channels that are still playing this exact clip, so 1 means one channel has it.
    /// </summary>
    static int Playing(AudioClip clip) { return Channels().Count(s => s.isPlaying && s.clip == clip); }

    static void Tap(OButton button)
    {
        Loop.Press(button.gameObject);
        // Press and release come with no frame between them, giving a down callback and then an up
        // callback.
        Loop.Release(button.gameObject);
    }

    [Fact]
    public void AboutAndDebugPopupsGoBackToTheHomePopup()
    {
        OGameMgr mgr = Node("OGameMgr", null).AddComponent<OGameMgr>();
        // The home popup is looked up by the name SHomePopup and starts hidden, so its activeSelf
        // being true later shows the back tap brought it up.
        GameObject home = Node("SHomePopup", mgr.gameObject, false);
        home.AddComponent<OPopupScene>();
        foreach (System.Type type in new[] { typeof(SAboutPopup), typeof(SDebugPopup) })
        {
            GameObject popup = Node(type.Name, mgr.gameObject, false);
            popup.AddComponent(type);
            OButton back = Button("btn_back", popup);
            // Each popup is shown by its object name, which is the type name given to Node.
            mgr.ShowPopup(popup.name);
            Assert.True(popup.activeSelf);
            Tap(back);
            Assert.True(home.activeSelf);
            Assert.False(popup.activeSelf);
        }
    }

    [Fact]
    public void TrainRingsPlaysAndTurnsGreenAsItPassesAndRearmsOnlyBelowMinus30()
    {
        // Built inactive at x -40 so position and every sound, light and sprite field are set
        // before it enables.
        GameObject go = Node("train", null, false);
        CTrain train = go.AddComponent<CTrain>();
        train.m_audioBells = new AudioClip();
        train.m_audioTrain = new AudioClip();
        train.m_stopLight = Node("light", null).AddComponent<SpriteRenderer>();
        train.m_redLight = new Sprite();
        train.m_greenLight = new Sprite();
        go.transform.localPosition = new Vector3(-40, 0, 0);
        go.SetActive(true);
        // Each step moves the train and runs one frame, so the component sees one position per
        // frame.
        void At(float x) { go.transform.localPosition = new Vector3(x, 0, 0); Loop.Frame(); }

        At(-40);
        Assert.Equal(0, Playing(train.m_audioBells));
        // Between -40 and -25 the bells start and the light is red; the train sound waits until
        // -5, and at 15 the light has gone green.
        At(-25);
        Assert.Equal(1, Playing(train.m_audioBells));
        Assert.Same(train.m_redLight, train.m_stopLight.sprite);
        Assert.Equal(0, Playing(train.m_audioTrain));
        At(-5);
        Assert.Equal(1, Playing(train.m_audioTrain));
        Assert.Same(train.m_redLight, train.m_stopLight.sprite);
        At(15);
        Assert.Same(train.m_greenLight, train.m_stopLight.sprite);

        // Back at -25 without first going under -30, no second ring comes, even over two frames.
        At(-25);
        At(-25);
        Assert.Equal(1, Playing(train.m_audioBells));
        At(-35);
        At(-25);
        // After -35 rearms it, -25 rings again; the count is 2 because the first ring is still
        // playing.
        Assert.Equal(2, Playing(train.m_audioBells));
        Assert.Same(train.m_redLight, train.m_stopLight.sprite);
    }

    [Fact]
    public void WaterStopsABodyAndSplashesButNotATriggerWithoutABody()
    {
        CObstacleChecker water = Node("water", null).AddComponent<CObstacleChecker>();
        water.m_audioSplash = new AudioClip();
        Rigidbody2D body = Node("bike", null).AddComponent<Rigidbody2D>();
        // Nonzero velocity and spin beforehand make their zeroing on entry visible; drag 50 is the
        // value set on entry.
        body.velocity = new Vector2(8, -3);
        body.angularVelocity = 120;

        Loop.TriggerEnter(water.gameObject, body.gameObject);
        Assert.Equal(50f, body.drag);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(0f, body.angularVelocity);
        Assert.Equal(1, Playing(water.m_audioSplash));

        Loop.TriggerEnter(water.gameObject, Node("rock", null));
        // A rock with no Rigidbody2D leaves the splash count at one.
        Assert.Equal(1, Playing(water.m_audioSplash));
    }

    [Fact]
    public void SFXHandlerPlaysItsClipsInOrderAndWrapsToTheFirst()
    {
        AudioClip a = new AudioClip(), b = new AudioClip(), c = new AudioClip();
        // Built with new instead of AddComponent, so it sits on no GameObject; its PlaySFX calls
        // still land on the audio manager's channels.
        CSFXHandler handler = new CSFXHandler { m_listAudio = new List<AudioClip> { a, b, c } };
        for (int i = 0; i < 4; i++) handler.PlaySFX();
        // Four calls on three clips give a, b, c and then a again; all four still play since no
        // time passes, and the check relies on channels listing in the order they started.
        Assert.Equal(new[] { a, b, c, a }, Channels().Where(s => s.isPlaying).Select(s => s.clip));
    }

    static SGridObject Tile()
    {
        GameObject go = Node("tile", null, false);
        SGridObject tile = go.AddComponent<SGridObject>();
        // Renderer, check and wrong labels, hand and four faces are wired before activation; one
        // frame afterwards lets startup run with the 2x2 scale in place.
        tile.main = go.AddComponent<SpriteRenderer>();
        tile.check = Node("check", go).AddComponent<OLabel>();
        tile.wrong = Node("wrong", go).AddComponent<OLabel>();
        tile.m_objectHand = Node("hand", go);
        for (int i = 0; i < 4; i++) tile.m_listFaces.Add(Node("face" + i, go));
        tile.SetScale(new Vector3(2, 2, 1));
        go.SetActive(true);
        Loop.Frame();
        return tile;
    }

    [Fact]
    public void GridObjectSpawnsGrowingAndPulsatesUntilReset()
    {
        SGridObject tile = Tile();
        Transform tr = tile.transform;
        tile.Spawn();
        // Spawn starts at a quarter of the 2x2 scale, 0.5, with the hand hidden, and grows back to
        // 2 within a second.
        Assert.Equal(new Vector3(0.5f, 0.5f, 1), tr.localScale);
        Assert.False(tile.m_objectHand.activeSelf);
        Loop.Run(1f);
        Assert.Equal(new Vector3(2, 2, 1), tr.localScale);

        List<float> sizes = new List<float>();
        tile.Pulsate();
        // Sampled frame by frame so the peaks are caught; skipping the first 75 samples looks only
        // at a later stretch of the pulse.
        for (int i = 0; i < 150; i++) { Loop.Frame(); sizes.Add(tr.localScale.x); }
        // The pulse swings between the base 2 and about 1.2 times it, 2.4.
        Assert.InRange(sizes.Skip(75).Max(), 2.38f, 2.4f);
        Assert.InRange(sizes.Skip(75).Min(), 2f, 2.02f);

        tile.Reset();
        Loop.Run(1f);
        // A second after Reset the scale is the plain 2x2 again.
        Assert.Equal(new Vector3(2, 2, 1), tr.localScale);

        // A finished spawn lets the next pulse through.
        tile.gameObject.SendMessage("SpawnFinish");
        tile.Pulsate();
        // Only 0.3 s after Pulsate the x scale already sits in the peak band, 2.38 to 2.4.
        Loop.Run(0.3f);
        Assert.InRange(tr.localScale.x, 2.38f, 2.4f);
    }

    [Fact]
    public void GridObjectShowsOneFaceAndItsMarks()
    {
        SGridObject tile = Tile();
        bool[] Shown() { return tile.m_listFaces.Select(f => f.activeSelf).ToArray(); }
        Assert.False(tile.check.gameObject.activeSelf);
        Assert.False(tile.wrong.gameObject.activeSelf);

        // Only the face at the given index shows; index 4, one past the last, hides all four.
        tile.ShowFace(1);
        Assert.Equal(new[] { false, true, false, false }, Shown());
        tile.ShowFace(4);
        Assert.Equal(new[] { false, false, false, false }, Shown());

        // Score shows the check, hides the hand and switches to face 2; WrongShape shows the wrong
        // mark and face 3.
        tile.Score();
        Assert.True(tile.check.gameObject.activeSelf);
        Assert.False(tile.m_objectHand.activeSelf);
        Assert.Equal(new[] { false, false, true, false }, Shown());

        tile.WrongShape();
        Assert.True(tile.wrong.gameObject.activeSelf);
        Assert.Equal(new[] { false, false, false, true }, Shown());
    }

    [Fact]
    public void GameMgrHandsInputToTheShownPopupElseTheSceneAndShowsNoUnknownPopup()
    {
        OGameMgr mgr = Node("OGameMgr", null).AddComponent<OGameMgr>();
        Node("scene", mgr.gameObject).AddComponent<HeardScene>();
        GameObject popup = Node("popup", mgr.gameObject, false);
        popup.AddComponent<HeardPopup>();
        // The button has no parent, so which recorder hears it depends on the manager alone, not
        // on where the button sits.
        OButton button = Button("btn", null);
        void Send()
        {
            Tap(button);
            Loop.Key(KeyCode.Escape);
            // Each round sends a tap, an Escape key and a pause, so one Send gives four entries
            // from a single receiver.
            Loop.ApplicationPause(true);
        }

        Send();
        mgr.ShowPopup("popup");
        Send();
        mgr.HidePopup();
        Loop.Press(button.gameObject);
        // Each input appears once, for the scene before ShowPopup and after HidePopup and for the
        // popup between; the pause before ShowPopup reaches only the scene.
        Assert.Equal(new[] { "scene down btn", "scene up btn", "scene escape", "scene pause True",
            "popup shown", "popup down btn", "popup up btn", "popup escape", "popup pause True",
            "scene down btn" }, s_heard);
        Assert.False(popup.activeSelf);

        // No child has this name: the hidden popup stays hidden and the last log line names the
        // missing popup.
        mgr.ShowPopup("nothing");
        Assert.False(popup.activeSelf);
        Assert.Contains("nothing", Debug.log.Last());
        Loop.Release(button.gameObject);
        // The release that follows still reaches the scene, so a press and its release can
        // straddle a failed ShowPopup.
        Assert.Equal("scene up btn", s_heard.Last());
    }

    [Fact]
    public void SoundToggleFlipsBeforeTheGameHearsTheRelease()
    {
        BikeHost host = new BikeHost();
        // Host commands are plain strings; after "tick 3", a single tap on btn_sfx must leave the
        // toggle off, the stored soundEnabled false and every channel muted.
        host.Do("tick 3");
        host.Do("tap btn_sfx");
        Assert.False(host.Scene.Character.m_toggleSFX.m_isToggled);
        Assert.False(OG.Datastore.db.soundEnabled);
        Assert.All(Channels(), s => Assert.True(s.mute));
    }

    [Fact]
    public void AudioMgrPitchesStopsAndSilencesEveryChannel()
    {
        OAudioMgr audio = OAudioMgr.Instance;
        AudioClip engine = new AudioClip(), ocean = new AudioClip(), coin = new AudioClip();
        audio.PlayBGM(engine, true);
        audio.PlayBGM2(ocean, true);
        audio.PlaySFX(coin, 1.4f);
        audio.PlaySFX(coin);
        // Channel 0 is the one holding the first BGM clip: the engine's pitch becomes 1.5 while
        // the two coin effects keep 1.4 and the default 1.
        audio.SetSFXPitch(0, 1.5f);
        Assert.Equal(1.5f, Channels().Single(s => s.clip == engine).pitch);
        Assert.Equal(new[] { 1.4f, 1f }, Channels().Where(s => s.clip == coin).Select(s => s.pitch));

        audio.SetEnabledAll(false);
        // An effect started while everything is disabled comes out muted too, so the state covers
        // new channels as well as old ones.
        audio.PlaySFX(new AudioClip());
        Assert.All(Channels(), s => Assert.True(s.mute));
        audio.SetEnabledAll(true);
        Assert.All(Channels(), s => Assert.False(s.mute));

        // Stop by clip halts both coin channels and leaves the two looping clips playing.
        audio.Stop(coin);
        Assert.Equal(0, Playing(coin));
        Assert.Equal(1, Playing(engine));
        Assert.Equal(1, Playing(ocean));

        // A finished effect frees its channel; the looping music plays on.
        int count = Channels().Length;
        Loop.Run(1.1f);
        audio.PlaySFX(coin);
        // Count is read after the coins stop; 1.1 s later a new effect reuses a stopped or
        // finished channel rather than adding one.
        Assert.Equal(count, Channels().Length);
        Assert.Equal(1, Playing(engine));
    }

    [Fact]
    public void ObjectMgrPoolsCopiesOfAResourceAndGrowsWhenAllAreOut()
    {
        GameObject prefab = Node("pole", null);
        Node("top", prefab);
        Loop.AddAsset("pole", prefab);
        GameObject level = Node("level", null);
        OObjectMgr pool = OObjectMgr.Instance;

        // Makes two inactive copies of the asset under level, each named exactly "pole" and
        // carrying its own copy of the child "top".
        pool.AddNewObject("pole", 2, level);
        Assert.Equal(2, level.transform.childCount);
        GameObject first = level.transform.GetChild(0).gameObject;
        Assert.False(first.activeSelf);
        Assert.Equal("pole", first.name);
        Assert.Equal(1, first.transform.childCount);

        // The third spawn finds both copies out and adds a new one under level; Vector2 (2, 3)
        // becomes world position (2, 3, 0).
        GameObject[] spawned = Enumerable.Range(0, 3).Select(i => pool.Spawn2D("pole", new Vector2(i, 3))).ToArray();
        Assert.Equal(3, spawned.Distinct().Count());
        Assert.All(spawned, s => Assert.True(s.activeSelf));
        Assert.Equal(new Vector3(2, 3, 0), spawned[2].transform.position);
        Assert.Equal(3, level.transform.childCount);

        pool.ResetAll();
        Assert.All(spawned, s => Assert.False(s.activeSelf));
        // After ResetAll the first child is handed out again and nothing new is made, so level
        // keeps three children.
        Assert.Same(first, pool.Spawn2D("pole", Vector2.zero));
        Assert.Equal(3, level.transform.childCount);
    }

    [Fact]
    public void CameraShakeJoltsTheCameraThenPutsItBack()
    {
        Camera camera = Node("camera", null).AddComponent<Camera>();
        Vector3 start = new Vector3(1, 2, -10);
        camera.transform.localPosition = start;
        OCameraMgr.Instance.CameraShake(0.5f, 0.25f, camera);
        // The camera moves on the call itself, before any frame runs; 0.2 s later it is back
        // exactly at its start, z -10 included.
        Assert.NotEqual(start, camera.transform.localPosition);
        Loop.Run(0.2f);
        Assert.Equal(start, camera.transform.localPosition);
    }
}
