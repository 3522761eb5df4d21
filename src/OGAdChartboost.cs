public class OGAdChartboost : OGAdBase
{
    public string AppId { get { return OGConstantTech.ChartboostAndroidAppId; } }
    public string Signature { get { return OGConstantTech.ChartboostAndroidSignature; } }
}
