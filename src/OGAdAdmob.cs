/*
 * Adapts the Google Mobile Ads banner and interstitial to the OGAdBase interface. Init creates a
 * hidden banner, then subscribes forwarders to every banner event and to this class's private
 * interstitial events. Each forwarder reports to OG.AdMgr.__AdmobAdDelegate with an OGAdCallback
 * name and a message, and Init then loads both ads. Interstitial SDK events take two hops: the
 * Handle* methods re-raise them on the private events, whose Init subscribers forward them. Init
 * must run first, since the other members use the banner and interstitial it creates.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;
using UnityEngine.UI;

public class OGAdAdmob : OGAdBase {
	private BannerView m_bannerView;
	private InterstitialAd m_interstitial;
	
	private void AdmobAdDelegate() {
	}
	
	/// <summary>
	/// Five positions map one to one; any other value falls back to AdPosition.Bottom.
	/// </summary>
	private AdPosition GetAdmobAdPosition(OGAdPosition ogAdPosition) {
		AdPosition adPos = AdPosition.Bottom;
		if(ogAdPosition == OGAdPosition.BottomLeft) {
			adPos = AdPosition.BottomLeft;
		} else if(ogAdPosition == OGAdPosition.BottomRight) {
			adPos = AdPosition.BottomRight;
		} else if(ogAdPosition == OGAdPosition.TopCentered) {
			adPos = AdPosition.Top;
		} else if(ogAdPosition == OGAdPosition.TopLeft) {
			adPos = AdPosition.TopLeft;
		} else if(ogAdPosition == OGAdPosition.TopRight) {
			adPos = AdPosition.TopRight;
		} else {
			adPos = AdPosition.Bottom;
		}
		return adPos;
	}
	
	/// <summary>
	/// Returns the leaderboard size when OGAdBase.IsTablet is true and the standard banner size
	/// otherwise.
	/// </summary>
	private AdSize AdmobAdSize {
		get {
			AdSize adSize = AdSize.Banner;
			if(OGAdBase.IsTablet) {
				adSize = AdSize.Leaderboard;
			}
			return adSize;
		}
	}

	/// <summary>
	/// Calling Init twice would create a second BannerView and add a second subscriber to each
	/// private interstitial event, so each interstitial callback would be reported twice.
	/// </summary>
	override public void Init() {
		m_bannerView = new BannerView(BannerId, AdmobAdSize, GetAdmobAdPosition(OGAdPosition));
		// The banner starts hidden, so a successful load shows nothing until ShowBanner.
		m_bannerView.Hide();
		m_bannerView.AdLoaded += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdLoaded.ToString(), "");
		};
		// Only the failure callbacks pass a message, the SDK's reason; the others send an empty
		// string.
		m_bannerView.AdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdFailedToLoad.ToString(), e.Message);
		};
		m_bannerView.AdOpened += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdOpened.ToString(), "");
		};
		m_bannerView.AdClosed += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdClosed.ToString(), "");
		};
		m_bannerView.AdLeftApplication += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnBannerAdLeftApplication.ToString(), "");
		};
		
		// These subscribe to this object's own events, not to an InterstitialAd, so they survive
		// LoadInterstitial replacing the instance.
		interstitialAdLoaded += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdLoaded.ToString(), "");
		};
		interstitialAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdFailedToLoad.ToString(), e.Message);
		};
		interstitialAdOpened += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdOpened.ToString(), "");
		};
		interstitialAdClosed += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdClosed.ToString(), "");
		};
		interstitialAdLeftApplication  += delegate(object sender, EventArgs e) {
			OG.AdMgr.__AdmobAdDelegate(OGAdCallback.OnInterstitialAdLeftApplication.ToString(), "");
		};
		
		LoadBanner(); LoadInterstitial();
	}
	
	public string BannerId {
		get {
			return OGConstantTech.AdmobAndroidBannerId;
		}
	}
	
	public string InterstitialId {
		get {
			return OGConstantTech.AdmobAndroidInterstitialId;
		}
	}
	
	override public void LoadBanner() {
		AdRequest request = new AdRequest.Builder().Build();
		m_bannerView.LoadAd(request);
	}
	
	override public void ShowBanner() {
		m_bannerView.Show();
	}
	
	override public void HideBanner() {
		m_bannerView.Hide();
	}

	override public bool HasInterstitial {
		get {
			return m_interstitial.IsLoaded();
		}
	}

	/// <summary>
	/// An already loaded interstitial is reported as loaded again without fetching. Otherwise the
	/// old instance is destroyed and a new one is created, loaded and routed to the Handle*
	/// methods.
	/// </summary>
	override public void LoadInterstitial() {
		if(m_interstitial != null && m_interstitial.IsLoaded()) {
			interstitialAdLoaded.Invoke(this, EventArgs.Empty);
		} else {
			if(m_interstitial != null) {
				m_interstitial.Destroy();
				m_interstitial = null;
			}
			
			m_interstitial = new InterstitialAd(InterstitialId);
			AdRequest request = new AdRequest.Builder().Build();
			m_interstitial.LoadAd(request);
			
			// Each new InterstitialAd starts without subscribers, so the five handlers are
			// attached every time.
			m_interstitial.AdLoaded 				+= new EventHandler<EventArgs>(HandleAdLoaded);
			m_interstitial.AdFailedToLoad			+= new EventHandler<AdFailedToLoadEventArgs>(HandleAdFailedToLoad);
			m_interstitial.AdOpened					+= new EventHandler<EventArgs>(HandleAdOpened);
			m_interstitial.AdClosed					+= new EventHandler<EventArgs>(HandleAdClosed);
			m_interstitial.AdLeftApplication		+= new EventHandler<EventArgs>(HandleAdLeftApplication);
		}
	}
	
	override public void ShowInterstitial() {
		m_interstitial.Show();
	}

	/// <summary>
	/// Each event starts with an empty handler, so Invoke never runs on null, even before Init
	/// subscribes.
	/// </summary>
	private event EventHandler<EventArgs>                interstitialAdLoaded = new EventHandler<EventArgs>(
		(a,b) => { }
	);
	private event EventHandler<AdFailedToLoadEventArgs>  interstitialAdFailedToLoad = new EventHandler<AdFailedToLoadEventArgs>(
		(a,b) => { }
	);
	private event EventHandler<EventArgs>                interstitialAdOpened = new EventHandler<EventArgs>(
		(a,b) => { }
	);
	private event EventHandler<EventArgs>                interstitialAdClosed = new EventHandler<EventArgs>(
		(a,b) => { }
	);
	private event EventHandler<EventArgs>                interstitialAdLeftApplication = new EventHandler<EventArgs>(
		(a,b) => { }
	);
	
	/// <summary>
	/// Re-raises with this adapter as sender; only the failure handler keeps the SDK's arguments.
	/// </summary>
	private void HandleAdLoaded(object sender, EventArgs args) {
		interstitialAdLoaded.Invoke(this, EventArgs.Empty);
	}
	
	private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		interstitialAdFailedToLoad.Invoke(this, args);
	}
	
	private void HandleAdOpened(object sender, EventArgs args){
		interstitialAdOpened.Invoke(this, EventArgs.Empty);
	}
	
	private void HandleAdClosed(object sender, EventArgs args){
		interstitialAdClosed.Invoke(this, EventArgs.Empty);
	}
	
	private void HandleAdLeftApplication(object sender, EventArgs args){
		interstitialAdLeftApplication.Invoke(this, EventArgs.Empty);
	}
}
