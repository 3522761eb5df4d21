/*
 * Plays a short title splash each time the object is enabled, then hands control either to the
 * home screen or straight into play. OnEnable fades in the titles and background, tints the
 * background, and shrinks the top title from 1.2 to 0.6 scale; when that finishes, EnableRoutine
 * schedules Hide. Hide fades everything out and, depending on m_willRedirectHome, sets the shared
 * RCharacter state to HOME or START. The matching completion callback then applies the saved sound
 * setting and turns the splash off.
 */
using UnityEngine;

public class RSplash : MonoBehaviour
{
    public GameObject m_rootHome;
    public GameObject m_objectTitleTop;
    public GameObject m_objectTitleBot;
    public GameObject m_objectBG;
    public Color m_colorYellow;
    /// <summary>
    /// Indexed by RCharacter.instance.m_currentBGIndex, so it needs an entry for every background
    /// index that can be current.
    /// </summary>
    public System.Collections.Generic.List<Color> m_listColors;
    public AudioClip m_audioStart;
    public AudioClip m_audioAccelerate;
    public AudioClip m_audioShow;
    public bool m_willRedirectHome = true;

    void OnEnable()
    {
        LeanTween.cancel(gameObject);
        LeanTween.alpha(m_objectTitleTop, 1.0f, 0.2f);
        LeanTween.alpha(m_objectTitleBot, 1.0f, 0.2f);
        LeanTween.alpha(m_objectBG, 1.0f, 0.2f);
        m_objectBG.GetComponent<SpriteRenderer>().color = m_listColors[RCharacter.instance.m_currentBGIndex];
        m_objectTitleTop.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        // Titles reach full alpha at 0.2 s, and the scale ends at 0.8 s, which chains
        // EnableRoutine.
        LeanTween.scale(m_objectTitleTop, new Vector3(0.6f, 0.6f, 0.6f), 0.8f).setEase(LeanTweenType.easeInCubic).setOnComplete(EnableRoutine);
        Singleton<OAudioMgr>.Instance.Stop(m_audioAccelerate);
        // The start sound plays 0.5 s in, during the title's shrink.
        LeanTween.delayedCall(0.5f, AudioRoutine);
    }

    void AudioRoutine()
    {
        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioStart, false);
    }

    void EnableRoutine()
    {
        // Hide runs about 1.0 s after enabling: 0.8 s scale plus 0.2 s delay.
        LeanTween.delayedCall(0.2f, Hide);
        RCharacter.instance.m_objectPause.SetActive(false);

        if (m_willRedirectHome)
        {
            m_rootHome.SetActive(true);
        }
    }

    void Hide()
    {
        LeanTween.alpha(m_objectTitleTop, 0f, 0.6f);
        LeanTween.alpha(m_objectTitleBot, 0f, 0.6f);

        // The background fade's completion callback, not Hide itself, deactivates the splash, so
        // it stays visible for the 0.5 s fade.
        if (m_willRedirectHome)
        {
            LeanTween.alpha(m_objectBG, 0, 0.5f).setOnComplete(ShowHome);
            RCharacter.instance.m_eState = RGAME_STATE.HOME;
            RCharacter.instance.ResetParallax();

        }
        else
        {
            LeanTween.alpha(m_objectBG, 0, 0.5f).setOnComplete(ShowIngame);
            RCharacter.instance.m_eState = RGAME_STATE.START;
            ShowTutorial();
            m_rootHome.SetActive(false);
            RCharacter.instance.m_objectPause.SetActive(true);
            RCharacter.instance.ResetParallax();

        }
    }

    public void ShowTutorial()
    {
        // Tip shows when tries are 3, 6, 9 and so on; 0, 1, 2 or 4 show the tutorial.
        if (RCharacter.instance.m_numberTipTries > 1 && RCharacter.instance.m_numberTipTries % 3 == 0)
        {
            RCharacter.instance.m_objectTip.SetActive(true);
            RCharacter.instance.m_objectTutorial.SetActive(false);
        }
        else
        {
            RCharacter.instance.m_objectTip.SetActive(false);
            RCharacter.instance.m_objectTutorial.SetActive(true);
        }
    }

    void ShowIngame()
    {
        if (OG.Datastore.db.soundEnabled)
        {
            Singleton<OAudioMgr>.Instance.SetEnabledAll(true);
        }
        else
        {
            Singleton<OAudioMgr>.Instance.SetEnabledAll(false);
        }

        gameObject.SetActive(false);
        RCharacter.instance.m_objectGameButton.SetActive(true);
    }

    void ShowHome()
    {
        if (OG.Datastore.db.soundEnabled)
        {
            Singleton<OAudioMgr>.Instance.SetEnabledAll(true);
        }
        else
        {
            Singleton<OAudioMgr>.Instance.SetEnabledAll(false);
        }

        ShowHomeRoutine();
        // Hide has set HOME, so the game button is hidden unless the state became START during the
        // fade.
        if (RCharacter.instance.m_eState != RGAME_STATE.START)
        {
            RCharacter.instance.m_objectGameButton.SetActive(false);
        }
    }

    void ShowHomeRoutine()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
