using System.Collections.Generic;

/// <summary>
/// The timing strings' record: per id, how many times it was shown and the app time of the last
/// show.
/// </summary>
public class OGUtilDb
{
    public List<string> timingIds = new List<string>();
    public List<int> timingCounts = new List<int>();
    public List<int> timingLastTimesInSeconds = new List<int>();
}
