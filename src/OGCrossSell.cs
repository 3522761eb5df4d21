public class OGCrossSell : Singleton<OGCrossSell>
{
    public void ShowFullAdIfConditionsAndTimingOk() { }
    public void DisableFullAd() { }
}
