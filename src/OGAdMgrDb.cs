public class OGAdMgrDb
{
    public bool isDisableBannerAndInterstitial;
}
