/*
 * Sample button handlers that ask the OGNativeDeepLink singleton whether the app with the fixed
 * bundle id is present, or open that app.
 */
using UnityEngine;
using UnityEngine.UI;

public class OGNativeDeepLinkSample : MonoBehaviour
{

	private const string bundleId = "com.telbetor.donttouchthespikes";
	public GameObject detectGameButton;

	void Start ()
	{
		Debug.Log("========== OGDeepLinkSample - Start of Sample. ==========\n\n");
	}

	public void DetectAppButtonClicked()
	{
		bool DetectFound = Singleton<OGNativeDeepLink>.Instance.DetectApp(null, bundleId);
		// Expects a Text component under detectGameButton; its label becomes, for example, Detect
		// App: [YES] when the app is found.
		detectGameButton.GetComponentInChildren<Text>().text = string.Format("Detect App: [{0}]", (DetectFound ? "YES" : "NO"));
	}

	public void OpenAppButtonClicked()
	{
		Singleton<OGNativeDeepLink>.Instance.OpenApp(null, bundleId);
	}

	public class OGConstant
	{
	}
}
