/// <summary>
/// Push notification contract: Init, iOS permission and settings calls, and a local push after a
/// delay.
/// </summary>
public interface IOGPush
{
  bool LogEnabled { get; set; }
  void Init();
  bool HasPushPermissionIOS();
  void AskPushPermissionIOS();
  void GoToDevicePushSettingIOS();

  void ShowLocalPushAfter(string message, double delayTimeInSeconds);
}
