using UnityEngine;
using OGPush_SimpleJSON;

/// <summary>
/// The phone's own alert dialog. The plug-in reports the button chosen, counted in the order shown
/// with the cancel button first; only the latest alert's delegate is told.
/// </summary>
public class OGNativeAlert : Singleton<OGNativeAlert>, IOGNativeAlert
{
    public delegate void OnAlertDismissedDelegate(int buttonIndex);

    OnAlertDismissedDelegate m_onAlertDismissedDelegate;
    AndroidJavaObject m_jo;

    public void ShowAlert(string title, string msg, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {
        ShowAlert(title, msg, null, otherButtonTitle, onAlertDismissedDelegate);
    }

    public void ShowAlert(string title, string msg, string cancelButtonTitle, string otherButtonTitle, OnAlertDismissedDelegate onAlertDismissedDelegate)
    {
        m_onAlertDismissedDelegate = onAlertDismissedDelegate;

        var jsonObject = new JSONClass();
        jsonObject.Add("unityObjectName", new JSONData(gameObject.name));
        jsonObject.Add("title", new JSONData(title));
        jsonObject.Add("message", new JSONData(msg));
        jsonObject.Add("cancelButtonTitle", new JSONData(cancelButtonTitle));
        jsonObject.Add("otherButtonTitle", new JSONData(otherButtonTitle));
        Jni("ShowAlert", jsonObject.ToString());
    }

    void Jni(string methodName, string jsonParams)
    {
        if (Application.isEditor)
            return;

        if (m_jo == null)
            m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGNativeAlert));
        m_jo.Call(methodName, jsonParams);
    }

    /// <summary>
    /// The delegate is cleared before it runs, so it may show the next alert.
    /// </summary>
    void JniCallback(string jsonString)
    {
        var json = JSON.Parse(jsonString);

        if ("OnAlertDismissed" == (string)json["methodName"] && m_onAlertDismissedDelegate != null)
        {
            OnAlertDismissedDelegate onAlertDismissedDelegate = m_onAlertDismissedDelegate;
            m_onAlertDismissedDelegate = null;
            onAlertDismissedDelegate(int.Parse((string)json["buttonIndex"]));
        }
    }
}
