/// <summary>
/// Usage statistics contract: total app time and current session time, each in seconds or minutes,
/// plus per-second and per-minute delegates.
/// </summary>
public interface IOGStats
{
  bool LogEnabled { get; set; }
  void Init();

  OGStatsDb db { get; }

  // debug
  void PrintStats();

  // total
  int AppTimeInSeconds { get; }
  int AppTimeInMinutes { get; }

  //current session
  int SessionTimeInSeconds { get; }
  int SessionTimeInMinutes { get; }


  // delegates
  OGStats.OnEverySecondDelegate onEverySecondDelegate { get; set; }
  OGStats.OnEveryMinuteDelegate onEveryMinuteDelegate { get; set; }
}
