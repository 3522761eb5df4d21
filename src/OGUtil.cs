using System;

public static class OGUtil
{
    /// <summary>
    /// "{a,b}" gives { "a", "b" }; empty entries are dropped unless keepEmpty, so "{}" is empty.
    /// </summary>
    public static string[] ConvertStringtoStringArray(string text, bool keepEmpty)
    {
        string[] items = text.Trim().TrimStart('{').TrimEnd('}').Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            items[i] = items[i].Trim();
        }
        return keepEmpty ? items : Array.FindAll(items, item => item.Length > 0);
    }

    /// <summary>
    /// A timing string lists the gaps in seconds of app time before each show: "{180,90,-1}" shows
    /// first after 180 s, then after 90 s, and -1 repeats the gap before it. Past the last gap
    /// without a -1, it never shows again.
    /// </summary>
    public static bool CheckTimeInSecondsReached(string timingString, string id)
    {
        string[] gaps = ConvertStringtoStringArray(timingString, false);
        OGUtilDb model = OG.Datastore.GetModel<OGUtilDb>();
        int index = model.timingIds.IndexOf(id);
        int count = index < 0 ? 0 : model.timingCounts[index];
        int lastTime = index < 0 ? 0 : model.timingLastTimesInSeconds[index];

        int gapIndex = Math.Min(count, gaps.Length);
        int repeatIndex = Array.IndexOf(gaps, "-1");
        if (repeatIndex > 0 && gapIndex >= repeatIndex)
        {
            gapIndex = repeatIndex - 1;
        }
        if (gapIndex >= gaps.Length)
        {
            return false;
        }
        return OG.Stats.AppTimeInSeconds - lastTime >= int.Parse(gaps[gapIndex]);
    }

    public static void SetTimeInSecondsReached(string id)
    {
        OGUtilDb model = OG.Datastore.GetModel<OGUtilDb>();
        int index = model.timingIds.IndexOf(id);
        if (index < 0)
        {
            model.timingIds.Add(id);
            model.timingCounts.Add(0);
            model.timingLastTimesInSeconds.Add(0);
            index = model.timingIds.Count - 1;
        }
        model.timingCounts[index]++;
        model.timingLastTimesInSeconds[index] = OG.Stats.AppTimeInSeconds;
        OG.Datastore.SaveModelToDisk<OGUtilDb>();
    }

    public static void SendStatusToBackdoor(string status)
    {
        OG.Backdoor.Status = status;
    }

    public static string PadZero(int value, int digits)
    {
        return value.ToString().PadLeft(digits, '0');
    }
}
