/*
 * Declares the contract for a social-network service: login with read or publish permission,
 * logout, profile pictures, scores, custom stories, invites, and asking for, replying to and
 * receiving gift requests. Each operation reports its outcome through one of the settable delegate
 * properties at the end, so callers assign those before starting the matching call.
 */
using UnityEngine;

public interface IOGFacebook
{
  /// <summary>
  /// Being logged in, holding read permission and holding publish permission are three separate
  /// flags.
  /// </summary>
  bool IsAppLoggedIn { get; }
  bool IsGetReadPermission { get; }
  bool IsGetPublishPermission { get; }
  FacebookDb Db { get; }
  void Init();
  void ReadPermissionLogin();
  void PublishPermissionLogin();
  void Logout();

  Sprite GetSpriteOfUserPicture(string facebookId);

  void ScorePostMe(int score);

  void ScoreGetMeAndFriends();

  void ScoreDeleteMe();

  void SendAndShareCustomStory(string actionType, string objectType, string objectID, bool explicitlyShared);

  /// <summary>
  /// When maxRecipients and filter are left out, the call passes null and the All filter.
  /// </summary>
  void SendInviteRequest(string message, string title, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

  void RefreshGiftRequests();

  /// <summary>
  /// This overload targets the listed user ids; the next one names no users and takes an optional
  /// cap and friend filter instead, as the second SendGiftRequest does.
  /// </summary>
  void SendAskforRequest(string message, string title, string objectId, string[] toUserId);

  void SendAskforRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

  /// <summary>
  /// Replies address existing request ids, while ReplyAllAskforRequest takes none.
  /// </summary>
  void ReplyAskforRequest(string message, string title, string objectId, string[] requestId);

  void ReplyAllAskforRequest(string message, string title, string objectId);

  void SendGiftRequest(string message, string title, string objectId, string[] toUserId);

  void SendGiftRequest(string message, string title, string objectId, int? maxRecipients = null, OGFacebook.FacebookFriendSeleter filter = OGFacebook.FacebookFriendSeleter.All);

  void ReceiveGiftRequest(string[] requestId);

  void ReceiveAllGiftRequest();

  /// <summary>
  /// The two login callbacks and the logout callback use Delegate, receiving a gift has its own
  /// delegate type, and the rest use OnSuccessDelegate.
  /// </summary>
  OGFacebook.Delegate onReadPermissionLoginCompleteDelegate { get; set; }
  OGFacebook.Delegate onPublishPermissionLoginCompleteDelegate { get; set; }
  OGFacebook.Delegate onLogoutCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onScorePostMeCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onScoreGetMeAndFriendsCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onScoreDeleteMeCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onSendInviteRequestCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onRefreshGiftRequestsCompleteDelegate { get; set; }
  OGFacebook.OnReceiveGiftCompleteDelegate onReceiveGiftCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onSendGiftRequestCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onSendAskforRequestCompleteDelegate { get; set; }
  OGFacebook.OnSuccessDelegate onReplyAskforRequestCompleteDelegate { get; set; }
}
