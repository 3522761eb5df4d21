/// <summary>
/// Native alert contract: one overload has one button, the other adds a cancel button.
/// </summary>
public interface IOGNativeAlert
{
  void ShowAlert(string title, string msg, string otherButtonTitle, OGNativeAlert.OnAlertDismissedDelegate onAlertDismissedDelegate);
  void ShowAlert(string title, string msg, string cancelButtonTitle, string otherButtonTitle, OGNativeAlert.OnAlertDismissedDelegate onAlertDismissedDelegate);
}
