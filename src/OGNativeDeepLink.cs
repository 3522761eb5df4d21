public class OGNativeDeepLink : Singleton<OGNativeDeepLink>, IOGNativeDeepLink
{
    public bool DetectApp(string iOSDeepLink, string androidPackageName) { return false; }
    public void OpenApp(string iOSDeepLink, string androidPackageName) { }
}
