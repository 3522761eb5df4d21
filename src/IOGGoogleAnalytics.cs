/// <summary>
/// Analytics service contract: a logging switch and an Init call.
/// </summary>
public interface IOGGoogleAnalytics
{
  bool LogEnabled { get; set; }

  void Init();
}
