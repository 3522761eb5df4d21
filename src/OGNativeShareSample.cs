/*
 * Sample button handlers that drive the OGNativeShare singleton: take a screenshot, share the last
 * screenshot with a fixed message, or take and share one in a single call.
 */
using UnityEngine;
using UnityEngine.UI;

public class OGNativeShareSample : MonoBehaviour
{
	/// <summary>
	/// The ShareButtonClicked and TakeScreenshotAndShareButtonClicked handlers both send this
	/// message with its store link.
	/// </summary>
	private const string ShareMsg = "Think you can do better? Download Toughest Game Ever 2 "
	                                + "https://itunes.apple.com/tw/app/30-in-1-toughest-game-ever-2/id840066184?mt=8 #Games";

	public void TakeScreenshotButtonClicked()
	{
		Debug.Log("1: TakeScreenshot clicked");
		Singleton<OGNativeShare>.Instance.TakeScreenshot();
	}

	public void ShareButtonClicked()
	{
		Debug.Log("2: Share clicked");
		Singleton<OGNativeShare>.Instance.ShareWithLastScreenshot(ShareMsg, null);
	}

	public void TakeScreenshotAndShareButtonClicked()
	{
		Debug.Log("Take Screenshot And Share clicked");
		Singleton<OGNativeShare>.Instance.TakeScreenshotAndShare(ShareMsg, null);
	}
}
