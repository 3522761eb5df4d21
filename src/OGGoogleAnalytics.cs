/*
 * Sets up a Google Analytics tracker under this singleton: Init creates a child GameObject with a
 * GoogleAnalyticsV4 component, gives it the tracking ID and app details from OGConstantTech, then
 * calls the component's own Init. _PrintInfo logs the iOS tracking ID constant, not the ID passed
 * to Init.
 */
using System.Reflection;
using UnityEngine;

///////////////////////////////////////////////////////
/// OGGoogleAnalytics 
/// ==================
/// 
/// method:
/// _PrintInfo
/// Init
/// 
/// property:
/// LogEnabled
/// 
///////////////////////////////////////////////////////
public class OGGoogleAnalytics : Singleton<OGGoogleAnalytics>
{
	////////////////////////////////////
	/// private member
	private bool m_logEnabled = false;
	/// <summary>
	/// Stays null until Init runs; each call to Init replaces it with a new tracker.
	/// </summary>
	private GoogleAnalyticsV4 m_analytics;
	
	///property
	public bool LogEnabled { get { return m_logEnabled; } set { m_logEnabled = value; } }
	
	////////////////////////////////////
	/// public methods
    public void Init(string trackingID, bool sendLaunchEvent, bool UncaughtExceptionReporting)
    {
        if(LogEnabled) {
            Debug.LogFormat("{0} {1}", GetType().Name, MethodInfo.GetCurrentMethod().Name);
        }

        if(LogEnabled) {
            Debug.Log("trackingID " + trackingID);
        }

        GameObject trackerObject = new GameObject();
        trackerObject.AddComponent<GoogleAnalyticsV4>();

        // The name is a tilde plus the component's type name, and the object is parented under
        // this singleton's transform.
        trackerObject.name = "~" + typeof(GoogleAnalyticsV4).ToString();
        trackerObject.transform.parent = gameObject.transform;

        m_analytics = trackerObject.GetComponent<GoogleAnalyticsV4>();

        // One ID fills the iOS, Android and other-platform fields alike.
        m_analytics.IOSTrackingCode = trackingID;
        m_analytics.androidTrackingCode = trackingID;
        m_analytics.otherTrackingCode = trackingID;

        m_analytics.productName = OGConstantTech.AppStoreTitle;
        m_analytics.bundleIdentifier = OGConstantTech.BundleId;
        m_analytics.bundleVersion = OGConstantTech.AppVersion;

        m_analytics.sendLaunchEvent = sendLaunchEvent;
        m_analytics.UncaughtExceptionReporting = UncaughtExceptionReporting;

		// The tracker's log level is always VERBOSE; LogEnabled only gates this class's own two
		// messages.
		m_analytics.logLevel = GoogleAnalyticsV4.DebugMode.VERBOSE;

        // Called last, after every field above is set.
        m_analytics.Init();
    }

    public void _PrintInfo()
    {
        Debug.Log("OGGoogleAnalytics trackingID " + OGConstantTech.OGGoogleAnalyticsIOSTrackingID);
    }
}
