public class OGRateUs : Singleton<OGRateUs>
{
    public delegate void OnRateUsAlertShownDelegate();
    public delegate void OnRateUsAlertClosedDelegate();
    public delegate void OnRateUsTutorialClosedDelegate();
    public void ShowNonincentRateUs() { }
    public bool ShowIncentRateUsIfConditionsAndTimingOk() { return false; }
}
