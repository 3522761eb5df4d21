/// <summary>
/// Adds no members; everything comes from RemoteConfigTech.
/// </summary>
public class RemoteConfig : RemoteConfigTech {
}
