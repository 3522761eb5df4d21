/// <summary>
/// OGAdMgr's saved state: set once the player has bought (or restored) remove ads.
/// </summary>
public class OGAdMgrDb
{
    public bool isDisableBannerAndInterstitial;
}
