/*
 * Both open methods send the same JSON to the Java plug-in: this object's name, the Apple app id
 * and the Android package name. They differ only in the plug-in method they call. The plug-in
 * reports back through JniCallback with JSON whose methodName names the event.
 */
using UnityEngine;
using OGPush_SimpleJSON;

/// <summary>
/// Opens an app's store page: in the app (the plug-in reports when it is closed) or in the
/// device's store app.
/// </summary>
public class OGNativeAppStore : Singleton<OGNativeAppStore>, IOGNativeAppStore
{
    public delegate void OnAppStoreCloseDelegate();
    public OnAppStoreCloseDelegate onAppStoreCloseDelegate;

    AndroidJavaObject m_jo;

    public void OpenInAppAppStore(string appleAppId, string androidPackageName)
    {
        Jni("OpenInAppAppStore", appleAppId, androidPackageName);
    }

    public void OpenDeviceAppStore(string appleAppId, string androidPackageName)
    {
        Jni("OpenDeviceAppStore", appleAppId, androidPackageName);
    }

    void Jni(string methodName, string appleAppId, string androidPackageName)
    {
        // In the editor nothing is sent, so no close callback ever arrives.
        if (Application.isEditor)
            return;

        var jsonObject = new JSONClass();
        jsonObject.Add("unityObjectName", new JSONData(gameObject.name));
        jsonObject.Add("appleAppId", new JSONData(appleAppId));
        jsonObject.Add("androidPackageName", new JSONData(androidPackageName));

        // The plug-in object is created on first use and reused by later calls.
        if (m_jo == null)
            m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGNativeAppStore));
        m_jo.Call(methodName, jsonObject.ToString());
    }

    void JniCallback(string jsonString)
    {
        var json = JSON.Parse(jsonString);

        // Any other methodName is ignored, and so is this one when no delegate is set.
        if ("OnAppStoreClosed" == (string)json["methodName"] && onAppStoreCloseDelegate != null)
        {
            onAppStoreCloseDelegate();
        }
    }
}
