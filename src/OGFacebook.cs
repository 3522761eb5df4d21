/// <summary>
/// Declares only a friend filter enum and three callback delegate types, with no behaviour.
/// </summary>
public class OGFacebook
{
    public enum FacebookFriendSeleter { All, AppUsers, AppNonUsers }
    public delegate void Delegate();
    public delegate void OnSuccessDelegate(bool isSuccess);
    public delegate void OnReceiveGiftCompleteDelegate(bool isSuccess, int numOfGifts);
}
