using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every method body is empty, so calls compile but record nothing.
/// </summary>
public class FlurryAnalytics
{
	//Start a session
	public static void startSession(string key, bool lifecycle)
	{
	}

	//Enable/Disable pause sessions.
	public static void setSessionReportsOnPauseEnabled(bool status)
	{
	}

	//Log an event with paramters
	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool timed)
	{
	}

	//Log an event
	public static void logEvent(string eventName, bool timed)
	{
	}

	//Log an event with parameters
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool timed)
	{
	}
}
