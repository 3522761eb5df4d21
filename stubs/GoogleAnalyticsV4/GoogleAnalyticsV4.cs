// Stand-in for the Google Analytics v4 Unity plug-in: a plain recorder of its settings and start.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public enum DebugMode { ERROR, WARNING, INFO, VERBOSE }

    public string IOSTrackingCode;
    public string androidTrackingCode;
    public string otherTrackingCode;
    public string productName;
    public string bundleIdentifier;
    public string bundleVersion;
    public bool sendLaunchEvent;
    public bool UncaughtExceptionReporting;
    public DebugMode logLevel;
    public bool started;

    public void Init() { started = true; }
}
