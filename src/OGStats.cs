public class OGStats : Singleton<OGStats>, IOGStats
{
    public delegate void OnEverySecondDelegate(int appTimeInSeconds);
    public delegate void OnEveryMinuteDelegate(int appTimeInMinutes);
    public bool LogEnabled { get; set; }
    public void Init() { }
    public OGStatsDb db { get { return null; } }
    public void PrintStats() { }
    public int AppTimeInSeconds { get { return 0; } }
    public int AppTimeInMinutes { get { return 0; } }
    public int SessionTimeInSeconds { get { return 0; } }
    public int SessionTimeInMinutes { get { return 0; } }
    public OnEverySecondDelegate onEverySecondDelegate { get; set; }
    public OnEveryMinuteDelegate onEveryMinuteDelegate { get; set; }
}
