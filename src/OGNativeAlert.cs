public class OGNativeAlert : Singleton<OGNativeAlert>
{
    public delegate void OnAlertDismissedDelegate(int buttonIndex);
}
