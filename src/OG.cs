/// <summary>
/// One place for the OG modules: each accessor is that module's singleton instance.
/// </summary>
public static class OG
{
    /// <summary>
    /// Each getter reads the module's Instance on every access and keeps nothing of its own, so
    /// OG.Datastore and OGDatastore.Instance always give the same object.
    /// </summary>
    public static OGDatastore Datastore { get { return OGDatastore.Instance; } }
    public static OGBackdoorPanelScript Backdoor { get { return OGBackdoorPanelScript.Instance; } }
    public static OGRemote Remote { get { return OGRemote.Instance; } }
    public static OGAdMgr AdMgr { get { return OGAdMgr.Instance; } }
    public static OGRateUs RateUs { get { return OGRateUs.Instance; } }
    public static OGCrossSell CrossSell { get { return OGCrossSell.Instance; } }
    public static OGAnalytics Analytics { get { return OGAnalytics.Instance; } }
    public static OGStats Stats { get { return OGStats.Instance; } }
    public static OGEngine Engine { get { return OGEngine.Instance; } }
    /// <summary>
    /// OGEngine takes the hooks it wires into the other modules' delegates from this instance.
    /// </summary>
    public static OGEngineDmz EngineDmz { get { return OGEngineDmz.Instance; } }
    /// <summary>
    /// OGEngine.InitPlugins reaches most modules through these accessors while starting them in
    /// turn.
    /// </summary>
    public static OGNativeHelper NativeHelper { get { return OGNativeHelper.Instance; } }
}
