using UnityEngine;
using UnityEngine.UI;

public class OGNativeAppStoreSample : MonoBehaviour
{
	public void OpenStoreButtonClicked()
	{
		// The handler is subscribed once before the store opens, whatever the number of clicks,
		// and unsubscribes itself when the store closes.
		Singleton<OGNativeAppStore>.Instance.onAppStoreCloseDelegate -= PerformStoreCloseProcess;
		Singleton<OGNativeAppStore>.Instance.onAppStoreCloseDelegate += PerformStoreCloseProcess;
		Singleton<OGNativeAppStore>.Instance.OpenInAppAppStore("840066184",
		                                                  "com.rentelor.noone");
	}

	private void PerformStoreCloseProcess()
	{
		Singleton<OGNativeAppStore>.Instance.onAppStoreCloseDelegate -= PerformStoreCloseProcess;
		Debug.Log("In OGNativeAppStoreSample.PerformStoreCloseProcess() here");
		//Process what you want when the app store window is closed here
	}
}
