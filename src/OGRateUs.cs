public class OGRateUs : Singleton<OGRateUs>, IOGRateUs
{
    public delegate void OnRateUsAlertShownDelegate();
    public delegate void OnRateUsAlertClosedDelegate();
    public delegate void OnRateUsTutorialClosedDelegate();
    public bool LogEnabled { get; set; }
    public void Init(string sku, string appleAppId, string androidPackageName, string serverHost,
        int maxNumOfFeedbackPrompt,
        string askTitle, string askMessage,
        string thankTitle, string thankMessage,
        string askTitleIncent, string askMessageIncent,
        string thankTitleIncent, string thankMessageIncent) { }
    public void ShowNonincentRateUs() { }
    public bool ShowIncentRateUsIfConditionsOk() { return false; }
    public bool ShowIncentRateUsIfConditionsAndTimingOk() { return false; }
    public void ShowAlertToFeedback() { }
    public OnRateUsAlertShownDelegate onRateUsAlertShownDelegate { get; set; }
    public OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate { get; set; }
    public OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate { get; set; }
}
