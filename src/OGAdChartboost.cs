using UnityEngine;
using OGPush_SimpleJSON;

/// <summary>
/// Chartboost backend for OGAdBase: interstitials and videos through the maker's Java plug-in,
/// which reports every event to OGAdMgr's AdDelegate under this network's name.
/// </summary>
public class OGAdChartboost : OGAdBase
{
    AndroidJavaObject m_jo;

    public string AppId { get { return OGConstantTech.ChartboostAndroidAppId; } }
    public string Signature { get { return OGConstantTech.ChartboostAndroidSignature; } }

    public override void Init()
    {
        var jsonObject = new JSONClass();
        jsonObject.Add("appId", new JSONData(AppId));
        jsonObject.Add("signature", new JSONData(Signature));
        jsonObject.Add("adName", new JSONData(AdName));
        jsonObject.Add("unityObjectName", new JSONData(OG.AdMgr.gameObject.name));
        Jni("Init", jsonObject.ToString());

        // The first interstitial and video requests start as soon as Init runs.
        LoadInterstitial();
        LoadVideo();
    }

    public override bool HasInterstitial { get { return JniBool("HasInterstitial"); } }
    public override bool HasVideo { get { return JniBool("HasVideo"); } }

    public override void LoadInterstitial() { Jni("LoadInterstitial"); }
    public override void ShowInterstitial() { Jni("ShowInterstitial"); }
    public override void LoadVideo() { Jni("LoadVideo"); }
    public override void ShowVideo() { Jni("ShowVideo"); }

    #region Android JNI Things

    AndroidJavaObject Jo
    {
        get
        {
            if (m_jo == null)
                m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGAdChartboost));

            return m_jo;
        }
    }

    void Jni(string methodName, string jsonParams = "\n{}")
    {
        if (Application.isEditor)
            return;

        Jo.Call(methodName, jsonParams);
    }

    bool JniBool(string methodName)
    {
        if (Application.isEditor)
            return false;

        return Jo.Call<bool>(methodName, "\n{}");
    }
    #endregion
}
