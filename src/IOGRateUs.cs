/// <summary>
/// Rate-us prompt contract: Init takes product, store and server identifiers, a limit on feedback
/// prompts, and ask and thank texts for both plain and incentivised prompts; the two incentivised
/// Show methods return a bool and differ in whether timing is also checked.
/// </summary>
internal interface IOGRateUs
{
  bool LogEnabled { get; set; }

  void Init(string sku, string appleAppId, string androidPackageName, string serverHost,
    int maxNumOfFeedbackPrompt,
    string askTitle, string askMessage,
    string thankTitle, string thankMessage,
    string askTitleIncent, string askMessageIncent,
    string thankTitleIncent, string thankMessageIncent);


  void ShowNonincentRateUs();

  bool ShowIncentRateUsIfConditionsOk();

  bool ShowIncentRateUsIfConditionsAndTimingOk();

  void ShowAlertToFeedback();

  OGRateUs.OnRateUsAlertShownDelegate onRateUsAlertShownDelegate { get; set; }
  OGRateUs.OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate { get; set; }
  OGRateUs.OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate { get; set; }


}
