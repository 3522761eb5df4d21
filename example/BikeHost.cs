/*
 * Drives the built scene through one-line text commands. Do splits a line and closes any
 * interstitial listed as shown. It then maps the first word to button presses, simulated
 * collisions, pose changes, shop drags or pause events on the engine loop, and ends with Settle.
 * Settle reports a start-ground contact when the bike stands at its start with nothing under it.
 * m_contact records the one object the back wheel is touching, so a simulated exit is only sent
 * after a matching enter. State and Screen read the character, the save data and the ad manager
 * into a single line of text.
 */
using System;
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using UnityEngine.EventSystems;

// The host's part at run time: the player's input and the contacts that physics would report,
// given as typed commands (one per line).
public class BikeHost
{
    public readonly BikeScene Scene;
    /// <summary>
    /// The object last reported as touching WheelBack, or null while the bike is in the air; Touch,
    /// Settle and Leave keep it in step with the collisions they send.
    /// </summary>
    GameObject m_contact;

    public BikeHost()
    {
        Scene = BikeScene.Build();
        Loop.Frame();
        // Settle follows one frame, so the start-ground contact reaches a scene that has already
        // run a frame.
        Settle();
    }

    // Runs one command; returns what it prints, or null for quit.
    public string Do(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line gives no words and returns an empty string before any ad is
        // closed.
        if (words.Length == 0) return string.Empty;
        // The player closes a full-screen ad before doing anything else.
        foreach (GoogleMobileAds.Api.InterstitialAd ad in GoogleMobileAds.Api.InterstitialAd.Shown.ToArray()) ad.Close();
        // Without a second word the argument is null; tick and drag then throw
        // ArgumentNullException from float.Parse, which Program's catch of ArgumentException also
        // reports.
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "tick": Loop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "down": Loop.Press(Find(arg)); Loop.Frame(); break;
            case "up": Loop.Release(Find(arg)); Loop.Frame(); break;
            // Press and release both happen before the single frame.
            case "tap": GameObject button = Find(arg); Loop.Press(button); Loop.Release(button); Loop.Frame(); break;
            case "click": Find(arg).SendMessage(words[2]); Loop.Frame(); break;
            case "land": Touch(NextPole("Pole")); break;
            case "high": Touch(NextPole("HighPole")); break;
            case "flip": Flip(); break;
            // Leave runs first, so a crash never leaves a stale ground contact behind.
            case "crash": Leave(); Loop.CollisionEnter(Scene.Head, Scene.Rock); Loop.Frame(); break;
            case "drag": Drag(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "pause": Loop.ApplicationPause(true); Loop.Frame(); break;
            case "resume": Loop.ApplicationPause(false); Loop.Frame(); break;
            case "escape": Loop.Key(KeyCode.Escape); break;
            // state and unknown words return before Settle, so they never add a start-ground
            // contact.
            case "state": return State();
            case "quit": return null;
            default: return "unknown command: " + words[0];
        }
        Settle();
        return string.Empty;
    }

    static GameObject Find(string name)
    {
        // GameObject.Find returns only active objects, so a button under a hidden screen counts as
        // not shown; Program prints the ArgumentException as an error line.
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("nothing named " + name + " is shown");
        return go;
    }

    // Physics' part: a bike standing at its start rests on the start ground.
    void Settle()
    {
        RCharacter c = Scene.Character;
        // Both must hold: no current contact, and the bike exactly at CharacterStart. A bike
        // placed by Touch has m_contact set, and one moved by Flip sits 1 and 2 units away, so
        // neither is re-landed.
        if (m_contact == null && c.transform.position == c.m_rootCharacter.transform.position)
        {
            m_contact = Scene.StartGround;
            Loop.CollisionEnter(Scene.WheelBack, m_contact);
        }
    }

    void Leave()
    {
        if (m_contact != null) Loop.CollisionExit(Scene.WheelBack, m_contact);
        m_contact = null;
    }

    // The first laid piece not landed on yet.
    GameObject NextPole(string pole)
    {
        // Pieces are scanned in cache order. An inactive or already-landed piece is skipped, and a
        // piece with no child of that name falls through to the next one.
        foreach (GameObject piece in Scene.Level.m_listPlatformCache)
        {
            RPlatformChunk chunk = piece.GetComponent<RPlatformChunk>();
            if (piece.activeInHierarchy && !chunk.m_hasLanded)
            {
                foreach (RPlatformChunkRedirect redirect in piece.GetComponentsInChildren<RPlatformChunkRedirect>())
                    if (redirect.gameObject.name == pole) return redirect.gameObject;
            }
        }
        throw new InvalidOperationException("no piece is laid ahead");
    }

    void Touch(GameObject pole)
    {
        Leave();
        // The bike sits 1.5 units above the pole, the same height CharacterStart has in the scene.
        Scene.Character.transform.position = pole.transform.position + new Vector3(0, 1.5f, 0);
        m_contact = pole;
        Loop.CollisionEnter(Scene.WheelBack, pole);
        Loop.Frame();
    }

    // In the air the body turns over once and comes upright again.
    void Flip()
    {
        Leave();
        Transform body = Scene.Character.transform;
        body.position = body.position + new Vector3(1f, 2f, 0);
        // One frame per quarter turn, four in all, ending upright at 0.
        foreach (float z in new[] { 90f, 180f, 270f, 0f })
        {
            body.localEulerAngles = new Vector3(0, 0, z);
            Loop.Frame();
        }
    }

    void Drag(float dx)
    {
        PointerEventData data = new PointerEventData { delta = new Vector2(dx, 0) };
        Scene.ShopScroll.OnDrag(data);
        Transform content = Scene.ShopContent.transform;
        // The content is also moved by dx. With shop buttons 5 units apart, "drag -5" shifts the
        // row by one button.
        content.localPosition = content.localPosition + new Vector3(dx, 0, 0);
        Loop.Frame();
        Scene.ShopScroll.OnEndDrag(data);
        Loop.Run(1f);
    }

    public string Screen()
    {
        RCharacter c = Scene.Character;
        // Checks run in this order, and the first active root wins, so the shop or tuner hides any
        // screen beneath it; with none active the answer is play.
        if (Scene.Shop.gameObject.activeSelf) return "shop";
        if (Scene.Tuner.gameObject.activeSelf) return "tuner";
        if (c.m_rootSplash.activeSelf) return "splash";
        if (c.m_rootPause.activeSelf) return "pause";
        if (c.m_rootResults.activeSelf) return "results";
        if (c.m_rootAbout.activeSelf) return "about";
        if (c.m_objectAnimatedTutorialPopup.activeSelf) return "tutorial";
        if (c.m_rootHome.activeSelf) return "home";
        return "play";
    }

    public string State()
    {
        RCharacter c = Scene.Character;
        List<string> calls = Android.Phone.Calls;
        // Keeps at most the last three calls. With 5 calls, GetRange(2, 3) gives calls 2 to 4;
        // with 1, GetRange(0, 1); with none, an empty string.
        string lastCalls = string.Join("; ", calls.GetRange(Math.Max(0, calls.Count - 3), Math.Min(3, calls.Count)));
        return string.Format("state={0} score={1} coins={2} total={3} best={4} screen={5} banner={6} calls=[{7}]",
            c.m_eState, c.m_currentScore, c.m_currentCoins, OG.Datastore.db.TotalCoins, OG.Datastore.db.highscore,
            Screen(), OG.AdMgr.IsShowingBannerAd ? "on" : "off", lastCalls.Replace("\n", " "));
    }
}
