using GameAnalyticsSDK;

/// <summary>
/// Sends the game's events to GameAnalytics. The endless game is one progression, "Endless"; its
/// level-unit milestones are progressions under it.
/// </summary>
public class OGAnalytics : Singleton<OGAnalytics>
{
    const string EndlessProgression = "Endless";

    public void Init()
    {
        GameAnalytics.ConfigureAvailableResourceCurrencies(OGConstantTech.OGAnalyticsResourceCurrencies);
        GameAnalytics.ConfigureAvailableResourceItemTypes(OGConstantTech.OGAnalyticsResourceItemTypes);
        GameAnalytics.ConfigureAvailableCustomDimensions01(OGConstantTech.OGAnalyticsCustomDimension01);
        GameAnalytics.Initialize(OGConstantTech.OGAnalyticsGameKeyAndroid, OGConstantTech.OGAnalyticsSecretKeyAndroid);
        GameAnalytics.SetCustomDimension01(OG.Remote.Config.OGAnalyticsABTestVersion);
    }

    public void ResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent(flowType, currency, amount, itemType, itemId);
    }

    public void DesignEvent(string scopeId, string category, string name, float value)
    {
        GameAnalytics.NewDesignEvent(scopeId + ":" + category + ":" + name, value);
    }

    /// <summary>
    /// Sends the event the first time its id is seen; the ids are saved, so once is once ever.
    /// </summary>
    public void DesignEventOnlyOnce(string eventId, string scopeId, string category, string name, float value)
    {
        OGAnalyticsDb model = OG.Datastore.GetModel<OGAnalyticsDb>();
        if (model.sentEventIds.Contains(eventId))
        {
            return;
        }
        model.sentEventIds.Add(eventId);
        OG.Datastore.SaveModelToDisk<OGAnalyticsDb>();
        DesignEvent(scopeId, category, name, value);
    }

    public void GameStartEvent()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, EndlessProgression);
    }

    public void GameEndEvent(int score)
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, EndlessProgression, score);
    }

    /// <summary>
    /// One event for each interval above the previous highscore and up to the score, e.g. "Pole00010".
    /// </summary>
    public void EndlessProgressEvent(int score, int previousHighscore, string levelUnit, int[] intervals)
    {
        foreach (int interval in intervals)
        {
            if (interval > previousHighscore && interval <= score)
            {
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, EndlessProgression, levelUnit + OGUtil.PadZero(interval, 5));
            }
        }
    }
}
