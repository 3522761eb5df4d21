using UnityEngine;

public class OGAdBase : MonoBehaviour
{
    public string AdName;
    public OGAdPosition OGAdPosition;
    public bool EnableAd;
    public bool HasBanner;
    public static bool IsTablet { get { return false; } }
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
    public virtual void OnFailedToReceiveInterstitial(int reloadInSeconds) { }
    public virtual void OnFailedToReceiveVideo(int reloadInSeconds) { }
}
