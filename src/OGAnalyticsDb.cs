using System.Collections.Generic;

/// <summary>
/// Ids of the design events sent once ever.
/// </summary>
public class OGAnalyticsDb
{
    public List<string> sentEventIds = new List<string>();
}
