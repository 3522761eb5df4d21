public class OGAnalytics : Singleton<OGAnalytics>
{
    public void ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId) { }
    public void DesignEvent(string scopeId, string category, string name, float value) { }
    public void DesignEventOnlyOnce(string eventId, string scopeId, string category, string name, float value) { }
    public void EndlessProgressEvent(int score, int previousHighscore, string levelUnit, int[] intervals) { }
}
