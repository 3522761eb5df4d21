public interface IOGNativeDeepLink
{
  // Android:    URL only (iOSDeepLink) or Package Name only (androidPackageName) or URL and Package Name (iOSDeepLink)
  // iOS:        URL only (iOSDeepLink)
  // Returns true always in Android
  bool DetectApp(string iOSDeepLink, string androidPackageName);
  
  // Android:    URL only (iOSDeepLink) or Package Name only (androidPackageName) or URL and Package Name (iOSDeepLink)
  // iOS:        URL only (iOSDeepLink)
  // Use DetectApp (above) to detect whether the app is installed first before you call this method
  void OpenApp(string iOSDeepLink, string androidPackageName);

}
