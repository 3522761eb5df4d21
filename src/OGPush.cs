/*
 * Bridges local push notifications to an Android Java object by passing JSON strings to Java
 * methods called by name. Init is called first, sending this game object's name so the native side
 * can send results back; those arrive as JSON in JniCallback and are dispatched on their
 * methodName field. Outside the editor each request builds a JSONClass, serializes it and calls
 * the Java method of the same name, while in the editor the calls are dropped. The iOS permission
 * members do nothing here, and the check returns false.
 */
using UnityEngine;
using OGPush_SimpleJSON;

public class OGPush : Singleton<OGPush>, IOGPush
{
	/// <summary>
	/// A log switch of its own, separate from the native helper's flag; only JniCallback reads it.
	/// </summary>
	bool m_logEnabled;
	public bool LogEnabled {
		get { return m_logEnabled; }
		set { m_logEnabled = value; }
	}

	AndroidJavaObject m_jo;

	public void Init()
	{
		// send unity objcet name to Native static to call callback in coroutine (broadcast message way)
		var jsonObject = new JSONClass ();
		jsonObject.Add ("unityObjectName", new JSONData(gameObject.name));
		Jni ("Init", jsonObject.ToString());
    }

	public bool HasPushPermissionIOS()
	{
		return false;
	}

	public void AskPushPermissionIOS()
	{
    }

	public void GoToDevicePushSettingIOS()
	{
    }

    public void ShowLocalPushAfter(string message, double delayTimeInSeconds)
    {
		var jsonObject = new JSONClass ();
		jsonObject.Add ("message", new JSONData(message));
		// Sent as a string with a dot as the decimal separator, whatever the phone's locale.
		jsonObject.Add ("delayTimeInSeconds", new JSONData(delayTimeInSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		Jni ("ShowLocalPushAfter", jsonObject.ToString());
    }

    #region Backdoor

    public bool _HasPushPermissionIOS()
    {
        return HasPushPermissionIOS();
    }

    public void _AskPushPermissionIOSS()
    {
        AskPushPermissionIOS();
    }

    public void _GoToDevicePushSettingIOS()
    {
        GoToDevicePushSettingIOS();
    }

    public void _ShowLocalPush()
    {
        // Schedules a test notification with a 20 second delay.
        OGPush.Instance.ShowLocalPushAfter("Test From Back Door", 20d);
    }
    #endregion


    #region Android JNI Things

    protected AndroidJavaObject Jo
    {
        get{
            // Built lazily on first call; class name is "com.rentelor." plus this type's name.
            if (m_jo == null)
                m_jo = new AndroidJavaObject ("com.rentelor." + typeof(OGPush));

            return m_jo;
        }
    }

    /// <summary>
    /// A call with no result; the default argument sends an empty JSON object.
    /// </summary>
    void Jni(string methodName, string jsonParams = "\n{}")
	{
		if (Application.isEditor)
			return;
        
        Jo.Call(methodName, jsonParams);
    }

    T Jni<T>(string methodName, string jsonParams = "\n{}")
    {
        // Only bool results are fetched from Java; in the editor the answer is false and no native
        // call is made.
        if (typeof(T) == typeof(bool)){
            if (Application.isEditor) return (T)(object)false;
            return (T)(object)Jo.Call<bool>(methodName, jsonParams);
        }
        return (T)(object)null;
    }
#endregion

	void JniCallback(string jsonString)
	{
		var json = JSON.Parse (jsonString);

		// Any methodName other than the two handled below is ignored.
		var methodName = (string)json ["methodName"];

		if ("Log" == methodName)
		{
			if (LogEnabled)
				Debug.LogFormat (">>>>> {0}", json ["data"]);
		}
		else if ("didReceiveLocalNotification" == methodName)
		{
			if (LogEnabled)
				Debug.LogFormat ("<<<<< [CALLBACK] {0}::didReceiveLocalNotification", GetType().Name);
		}
	}
}
