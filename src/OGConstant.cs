/// <summary>
/// Build switches: EnableTech gates the cross-sell full ad; IapRemoveAd extends BundleId.
/// </summary>
public class OGConstant : OGConstantTech
{
    public static readonly bool EnableTech = true;
    public static readonly bool IsDebug = false;
    public static readonly string IapRemoveAd = BundleId + ".removead";
}
