public class OGNativeAppStore : Singleton<OGNativeAppStore>, IOGNativeAppStore
{
    public delegate void OnAppStoreCloseDelegate();
    public OnAppStoreCloseDelegate onAppStoreCloseDelegate;
    public void OpenInAppAppStore(string appleAppId, string androidPackageName) { }
    public void OpenDeviceAppStore(string appleAppId, string androidPackageName) { }
}
