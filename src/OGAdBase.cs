using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One ad network under OGAdMgr. A network overrides the kinds of ad it serves; the others do
/// nothing and report none loaded.
/// </summary>
public class OGAdBase : MonoBehaviour
{
    public string AdName;
    public OGAdPosition OGAdPosition;
    public bool EnableAd;
    public bool HasBanner;

    /// <summary>
    /// A tablet screen is squarer than a phone's: 4:3 or 3:2 against 16:9.
    /// </summary>
    public static bool IsTablet
    {
        get
        {
            float longSide = Screen.width > Screen.height ? Screen.width : Screen.height;
            float shortSide = Screen.width > Screen.height ? Screen.height : Screen.width;
            return longSide / shortSide <= 1.5f;
        }
    }

    public virtual bool HasInterstitial { get { return false; } }
    public virtual bool HasVideo { get { return false; } }

    public virtual void Init() { }
    public virtual void LoadBanner() { }
    public virtual void ShowBanner() { }
    public virtual void HideBanner() { }
    public virtual void LoadInterstitial() { }
    public virtual void ShowInterstitial() { }
    public virtual void LoadVideo() { }
    public virtual void ShowVideo() { }

    public void OnFailedToReceiveInterstitial(int reloadInSeconds)
    {
        StartCoroutine(LoadAfter(reloadInSeconds, LoadInterstitial));
    }

    public void OnFailedToReceiveVideo(int reloadInSeconds)
    {
        StartCoroutine(LoadAfter(reloadInSeconds, LoadVideo));
    }

    IEnumerator LoadAfter(int seconds, Action load)
    {
        yield return new WaitForSeconds(seconds);
        load();
    }
}
