using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;

using GoogleMobileAds;
using GoogleMobileAds.Api;

/// <summary>
/// Game-specific hooks that the OG modules call for scenes, ads, rate-us, purchases, analytics and
/// save-data setup.
/// </summary>
public class OGEngineDmz : Singleton<OGEngineDmz> {

	public void GameInit() {
	}
	
	public void DisableAllGameTouches() {
	}
	
	public void EnableAllGameTouches() {
	}
	
	public void PauseGame() {
	}
	
	/// <summary>
	/// Our own messaging function...
	/// </summary>
	public void OnApplicationPaused() {
	}
	
	/// <summary>
	/// Our own messaging function...
	/// </summary>
	public void OnApplicationResumed() {
	}
	

#region GAME-SPECIFIC

	public void PopulateGameHackToBackdoor() {
		GameDb db = OG.Datastore.db;
		
		// Credits coins through totalCoinsEarned, the same field the rate-us and video rewards add
		// to, so the shown TotalCoins goes up by the same amount.
		OG.Backdoor.AddButton(" Earn 100 coin", delegate() {
			int amt = 100;
			db.totalCoinsEarned += amt;
			OGUtil.SendStatusToBackdoor(string.Format("Add {0} Coins, Total Coins: {1}", amt, db.TotalCoins));
		});

		OG.Backdoor.AddButton(" Increase Highscore by 10", delegate() {
			int amt = 10;
			// Goes through SetScore rather than writing highscore directly, so the same path as a
			// real result is used.
			db.SetScore(db.highscore + amt);
			OGUtil.SendStatusToBackdoor(string.Format("Higt Score: {0}", db.highscore));
		});
	}
	
	public void HomeScene_OnShow() {
		OG.AdMgr.ShowBannerIfConditionsAndTimingOk();
		OG.CrossSell.ShowFullAdIfConditionsAndTimingOk();
	}
	
	/// <summary>
	/// PUSH> Called by ResultScene after updating Db score
	/// </summary>
	public void ResultScene_AfterScoreSavedToDb() {
		// Possibly refresh the ad banner
		OG.AdMgr.RefreshBannerIfNeeded();
		
		// Possibly record new highscore analytic
		OGAnalytics_OnNewHighscore();

		// Manage RateUs/Interstitial display.
		// RateUs comes first. Interstitial is next.
		if(OGRateUs_ShowRateUsAlertWithConditions()) {
			// noop, because RateUs showed
			
		} else if(OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk()) {
			// noop, because interstitial showed
			
		}
		
		// Save the Db just in case
		OG.Datastore.SaveDbToDisk();
	}
	
	public void GameScene_GameStart() {
		OG.Engine.GameScene_GameStart();
	}
	
	/// <summary>
	/// PUSH> Called during the GameScene when the game ends.
	/// </summary>
	public void GameScene_OnGameEnd() {
		OG.Engine.GameScene_OnGameEnd();
	}
	
	public void SettingScene_OnShow() {
		OG.Backdoor.ShowKnob();
	}
	
	public void SettingScene_OnClose() {
		OG.Backdoor.HideKnob();
	}
	
	/// <summary>
	/// Helper for OG Analytics to track resource earning.
	/// </summary>
	public void OGAnalytics_OnCoinEarned(int coinsEarned, string earningSource) {
		//100314 avoid sinking negative value, e.g. remote config OGRateUsIncentCoins running -1 etc.
		if(coinsEarned > 0) {
			// Logged as a source (inflow) of the "Coin" resource, tagged with the caller's earning
			// source.
			OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Coin", coinsEarned, "CoinEarn", earningSource);
		}
	}
	
	/// <summary>
	/// A ResultScene should notify its reward after someone unlocked a new charactor via PromoMgr.
	/// </summary>
	public void OGAnalytics_Result_AfterRewardedCharacter(string characterName) {
		OG.Analytics.ResourceEvent(GameAnalyticsSDK.GA_Resource.GAResourceFlowType.GAResourceFlowTypeSource, "Character", 1, "CharacterReward", string.Format("{0}", characterName));
		// The event ids include the character name, so each character is recorded at most once per
		// event id.
		OG.Analytics.DesignEventOnlyOnce("CharacterShop.RewardCharacter." + characterName, "CharacterShop", "RewardCharacter", string.Format("{0}", characterName), OG.Stats.AppTimeInSeconds);
		OG.Analytics.DesignEventOnlyOnce("CharacterShop.Own." + characterName, "CharacterShop", "Own", string.Format("{0}", characterName), OG.Stats.AppTimeInSeconds);
	}

	/// <summary>
	/// Called by OG to check with RateUs manager to see if we want to show RateUs.
	/// </summary>
	private bool OGRateUs_ShowRateUsAlertWithConditions() {
		// Both gates must pass. For example, with highscore 199 and a percent of 0.8, 199 * 0.8 =
		// 159.2 rounds up to 160, so lastScore must be at least 160.
		if(			OG.Datastore.db.lastHighscore >= OG.Remote.Config.OGRateUsIncentPromptMinimumHighscore
		   && 		OG.Datastore.db.lastScore >= Mathf.CeilToInt(OG.Datastore.db.highscore * OG.Remote.Config.OGRateUsIncentPromptMinimumHighScorePercent)
		 ) {
			return Singleton<OGRateUs>.Instance.ShowIncentRateUsIfConditionsAndTimingOk();
		}
		return false;
	}
	
	/// <summary>
	/// Called by OGRateUs when user has rated and awarded the incentive.
	/// </summary>
	public void OnRateUs_WillRewardIncentive() {
		// The coins are added and saved before analytics. A zero or negative configured amount
		// still changes the total but is not sent to analytics.
		OG.Datastore.db.totalCoinsEarned += OG.Remote.Config.OGRateUsIncentCoins;
		OG.Datastore.SaveDbToDisk();
		OG.EngineDmz.OGAnalytics_OnCoinEarned(OG.Remote.Config.OGRateUsIncentCoins, "RateUsIncentive");
	}
	
	/// <summary>
	/// When watched a video ad and entitled to a reward, this is the awarding function.
	/// </summary>
	public void OGAdMgr_OnVideoComplete() {
		// Same order as the rate-us reward: credit, save, then report; only a positive amount
		// reaches analytics.
		OG.Datastore.db.totalCoinsEarned += OG.Remote.Config.OGAdMgrVideoAdIncentCoins;
		OG.Datastore.SaveDbToDisk();
		OG.EngineDmz.OGAnalytics_OnCoinEarned(OG.Remote.Config.OGAdMgrVideoAdIncentCoins, "VideoAdIncentive");
	}
	
	/// <summary>
	/// Build list of product data to feed to OGIap Module.
	/// </summary>
	/// <returns></returns>
	public List<OGIapProductData> OGIap_ProductDataList() {
		List<OGIapProductData> productDataList = new List<OGIapProductData>();
		// The only product is the non-consumable ad removal; the price is a fixed display string
		// handed to OGIap.
		productDataList.Add(new OGIapProductData() {
			productId = OGConstant.IapRemoveAd,
			isConsumable = false,
			price = "US$1.99"
		});
		return productDataList;
	}
	
	/// <summary>
	/// Called by OGIap on purchase of a product finishing.
	/// </summary>
	/// <param name="productId"></param>
	/// <param name="isSuccess"></param>
	public void OGIap_OnPurchaseProductComplete(string productId, bool isSuccess) {
		// Only a successful ad-removal purchase turns off the banner, the interstitial and the
		// cross-sell full ad. Other product ids and failures change nothing.
		if(isSuccess && productId == OGConstant.IapRemoveAd) {
			OG.AdMgr.DisableBannerAndInterstitial();
			OG.CrossSell.DisableFullAd();
		}
	}
	
	/// <summary>
	/// Called by OGIap on restore of a product (receipt) finishing.
	/// </summary>
	/// <param name="productId"></param>
	/// <param name="isSuccess"></param>
	public void OGIap_OnRestoreProductComplete(string productId, bool isSuccess) {
		// A restore does the same as a purchase, so a reinstall regains ad removal.
		if(isSuccess && productId == OGConstant.IapRemoveAd) {
			OG.AdMgr.DisableBannerAndInterstitial();
			OG.CrossSell.DisableFullAd();
		}
	}
	
	private void OGAnalytics_OnNewHighscore() {
		// Passes the latest score and the previous highscore, so the progress event can compare
		// them.
		OG.Analytics.EndlessProgressEvent(OG.Datastore.db.lastScore, OG.Datastore.db.secondLastHighscore, OGConstantTech.OGAnalyticsLevelUnit, OGConstantTech.OGAnalyticsEndlessLevelIntervals);
	}
	
	public void OGAnalytics_OnEveryMinute(int appTimeInMinute) {
		// Only the minutes listed in the tuning intervals send these snapshot events; every other
		// minute does nothing.
		if(OGConstantTech.OGAnalyticsTuningIntervalsInMinutes.Contains(appTimeInMinute)) {
			string scopeId = "AfterMin" + OGUtil.PadZero(appTimeInMinute, 5); // e.g. "AfterMin00002", etc.
			OG.Analytics.DesignEvent(scopeId, "Coin", "TotalCoinsEarn", OG.Datastore.db.totalCoinsEarned);
			OG.Analytics.DesignEvent(scopeId, "Coin", "TotalCoinsSpent", OG.Datastore.db.totalCoinsSpent);
			OG.Analytics.DesignEvent(scopeId, "Score", "HighscoreReach", OG.Datastore.db.highscore);
		}
	}
	
	
	// ========================================
	// DATA INIT & SCHEMA PATCHING
	// ========================================	
	
	/// <summary>
	/// Initializes values for new users, or schema-patch for existing users.
	/// </summary>
	public void InitGameDb() {
		// PATCH: isVirginDb was previously not existing/used by v1 DS.
		// This patch will fire for DS v1, detects it, then assumes it's NOT a virgin.
		// Thus, existing users with v1 will not receive new values!
		// Actions that were before reserved for new users (such as unlock first level), should also be reserved for v1, but that would affect existing v1 users!
		// Maybe OK for a COMMERCIAL game to screw some users. Less so for FREE games!

		// First, patch-up DS.
		// User with DS v1 had no schema in the Db. Manually increment schema beyond v1.
		if(OG.Datastore.db.dbDsVersion == 1) {
			// A v1 save has no schema field. It is set to schema 1 and marked not virgin, so the
			// existing-user patch below runs from case 1.
			OG.Datastore.db.dbDsVersion = 2;
			OG.Datastore.db.gameDbSchemaVersion = 1;
			OG.Datastore.db.isVirginDb = false;
		}
		
		// Second, decide whether this is a virgin or existing DB user.
		
		if(OG.Datastore.db.isVirginDb) {
			// New users get default values and jump straight to the latest schema, skipping every
			// patch step.
			InitValuesForNewUsers();
			OG.Datastore.db.gameDbSchemaVersion = OGConstantTech.LatestGameDbSchemaVersion;
		} else {
			PatchValueForExistingUsers();
		}
		
		// Finally, reset reading parameters.
		PopulateReadOnlyData();
		
		// This is cleared after either branch, so the next launch patches instead of
		// reinitialising; it is saved at once.
		OG.Datastore.db.isVirginDb = false;
		OG.Datastore.SaveDbToDisk();
	}
	
	private void InitValuesForNewUsers() {
	}
	
	private void PatchValueForExistingUsers() {
		// Each pass applies the step for the current schema and then bumps it by one. If the
		// latest were 4, a schema-1 save would run case 1, then the empty cases 2 and 3, and stop
		// at 4.
		while(OG.Datastore.db.gameDbSchemaVersion < OGConstantTech.LatestGameDbSchemaVersion) {
			
			
			switch(OG.Datastore.db.gameDbSchemaVersion) {
			case 1:
				// Dropped: gameAbilityUnlocked
				// Dropped: gameItemDragged
				
				// Moved gameBgmEnable to musicEnabled
				OG.Datastore.db.musicEnabled = OG.Datastore.db.gameBgmEnable;
				// Moved gameSfxEnable to soundEnabled
				OG.Datastore.db.soundEnabled = OG.Datastore.db.gameSfxEnable;
				// Moved gameBestScore to lastHighscore, and used it as new highscore.
				OG.Datastore.db.lastHighscore = OG.Datastore.db.gameBestScore;
				// The old best score becomes both lastHighscore and highscore.
				OG.Datastore.db.highscore = OG.Datastore.db.gameBestScore;
				// Move gameCharChosen to lastCharacterIdSelected
				OG.Datastore.db.lastCharacterIdSelected = OG.Datastore.db.gameCharChosen;
				// The old currency is added to the earned total, not written over it.
				OG.Datastore.db.totalCoinsEarned = OG.Datastore.db.totalCoinsEarned + OG.Datastore.db.gameCurrency;
				
				// Resizes the unlock array to 21 slots and keeps the old flags at the same index;
				// new slots start false (locked).
				if(OG.Datastore.db.gameCharUnlocked.Length != 21) {
					bool[] tmp = OG.Datastore.db.gameCharUnlocked.Clone() as bool[];
					OG.Datastore.db.gameCharUnlocked = new bool[21];
					int i = 0;
					foreach(bool b in tmp) {
						OG.Datastore.db.gameCharUnlocked[i] = b;
						i++;
					}
				}
				break;
			case 2:
				break;
			case 3:
				break;
				
			}
			
			OG.Datastore.db.gameDbSchemaVersion += 1;
		}
	}
	
	/// <summary>
	/// Values that must always be re-read from the game client.  Can not save these in Db.
	/// They are for both new users and existing users.
	/// </summary>
	private void PopulateReadOnlyData() {
	}

#endregion
}
