using UnityEngine;
using UnityEngine.UI;

public class OGNativeAppStoreSample : MonoBehaviour
{
	public void OpenStoreButtonClicked()
	{
		// The handler is subscribed before the store opens, and every click adds one more
		// subscription.
		Singleton<OGNativeAppStore>.Instance.onAppStoreCloseDelegate += PerformStoreCloseProcess;
		Singleton<OGNativeAppStore>.Instance.OpenInAppAppStore("840066184",
		                                                  "com.rentelor.noone");
	}

	private void PerformStoreCloseProcess()
	{
		Debug.Log("In OGNativeAppStoreSample.PerformStoreCloseProcess() here");
		//Process what you want when the app store window is closed here
	}
}
