using System.Reflection;
using UnityEngine;

/// <summary>
/// The full-screen ad for the maker's other apps, shown by the cross-sell plug-in on the timing of
/// the remote OGCrossSellShowTimingString.
/// </summary>
public class OGCrossSell : Singleton<OGCrossSell>
{
    const string ShowTimingId = "OGCrossSellFullAdShowTimingId";

    bool m_logEnabled;
    AndroidJavaObject m_jo;

    public bool LogEnabled
    {
        get { return m_logEnabled; }
        set { m_logEnabled = value; }
    }

    public void ShowFullAdIfConditionsAndTimingOk()
    {
        if (!OGConstant.EnableTech || OG.Datastore.GetModel<OGCrossSellDb>().isDisableFullAd)
        {
            return;
        }

        if (!OGUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGCrossSellShowTimingString, ShowTimingId))
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Timing is not ok to show full ad.");
            }
            return;
        }

        OGUtil.SetTimeInSecondsReached(ShowTimingId);
        Jni("ShowFullAd");
    }

    /// <summary>
    /// For good, as after buying ad removal: saved at once.
    /// </summary>
    public void DisableFullAd()
    {
        OG.Datastore.GetModel<OGCrossSellDb>().isDisableFullAd = true;
        OG.Datastore.SaveModelToDisk<OGCrossSellDb>();
    }

    #region Android JNI Things

    protected AndroidJavaObject Jo
    {
        get
        {
            if (m_jo == null)
                m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGCrossSell));

            return m_jo;
        }
    }

    void Jni(string methodName, string jsonParams = "\n{}")
    {
        if (Application.isEditor)
            return;

        Jo.Call(methodName, jsonParams);
    }

    #endregion
}
