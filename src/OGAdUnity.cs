using UnityEngine.Advertisements;

/// <summary>
/// Unity Ads backend for OGAdBase: videos only. The result of each show is reported to OGAdMgr
/// through __UnityDelegate.
/// </summary>
public class OGAdUnity : OGAdBase
{
    public override void Init()
    {
        Advertisement.Initialize(OGConstantTech.OGAdUnityAndroidVideoId);
    }

    public override bool HasVideo { get { return Advertisement.IsReady(); } }

    public override void ShowVideo()
    {
        OG.AdMgr.__UnityDelegate(OGAdCallback.OnVideoAdOpened.ToString(), "");

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show(options);
    }

    /// <summary>
    /// Only a video watched to the end earns the reward; every result closes the video.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            OG.AdMgr.__UnityDelegate(OGAdCallback.OnVideoAdCompleteWithReward.ToString(), result.ToString());
        }
        OG.AdMgr.__UnityDelegate(OGAdCallback.OnVideoAdClosed.ToString(), result.ToString());
    }
}
