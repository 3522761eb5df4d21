public static class OGUtil
{
    public static string[] ConvertStringtoStringArray(string text, bool keepEmpty) { return new string[0]; }
    public static bool CheckTimeInSecondsReached(string timingString, string id) { return false; }
    public static void SetTimeInSecondsReached(string id) { }
    public static void SendStatusToBackdoor(string status) { }
    public static string PadZero(int value, int digits) { return value.ToString(); }
}
