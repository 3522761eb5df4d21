/// <summary>
/// The saved app time in whole seconds, which OGStats increments and writes each second.
/// </summary>
public class OGStatsDb
{
    public int appTimeInSeconds;
}
