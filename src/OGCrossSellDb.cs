/// <summary>
/// Saved as XML by OGDatastore; once set, OGCrossSell never shows its full ad.
/// </summary>
public class OGCrossSellDb
{
    public bool isDisableFullAd;
}
