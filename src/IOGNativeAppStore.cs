/// <summary>
/// Both calls take an Apple app id and an Android package name, and each platform uses its own.
/// </summary>
public interface IOGNativeAppStore
{

  // iOS
  // androidPackageName (com.company.product)
  void OpenInAppAppStore(string appleAppId, string androidPackageName);

  // iOS
  // androidPackageName (com.company.product)
  void OpenDeviceAppStore(string appleAppId, string androidPackageName);

}
