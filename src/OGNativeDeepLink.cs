/*
 * OpenApp sends the iOS deep link and the Android package name as JSON to the Java plug-in,
 * creating the plug-in object on first use. In the editor it does nothing.
 */
using UnityEngine;
using OGPush_SimpleJSON;

public class OGNativeDeepLink : Singleton<OGNativeDeepLink>, IOGNativeDeepLink
{
    AndroidJavaObject m_jo;

    /// <summary>
    /// Android can't be asked, so the app counts as found.
    /// </summary>
    public bool DetectApp(string iOSDeepLink, string androidPackageName)
    {
        // A caller that checks before opening will therefore always go on to OpenApp.
        return true;
    }

    public void OpenApp(string iOSDeepLink, string androidPackageName)
    {
        if (Application.isEditor)
            return;

        var jsonObject = new JSONClass();
        jsonObject.Add("iOSDeepLink", new JSONData(iOSDeepLink));
        jsonObject.Add("androidPackageName", new JSONData(androidPackageName));

        if (m_jo == null)
            m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGNativeDeepLink));
        m_jo.Call("OpenApp", jsonObject.ToString());
    }
}
