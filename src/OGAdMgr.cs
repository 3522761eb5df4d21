/*
 * Coordinates three ad providers, Admob, Chartboost and Unity, behind one singleton. Init creates
 * a child GameObject for each provider, switches on the ones named in a remote-config list and
 * initialises those. Public calls check banners and interstitials against a tech switch, a
 * persisted remove-ads flag and remote timing rules. They then walk remote-config order lists to
 * pick a provider: banners go only to Admob, interstitials to Admob or Chartboost, and videos to
 * Unity or Chartboost. Provider events come in through the native callback methods, are packed
 * into a JSON dictionary and dispatched in AdDelegate, which fires the public delegates and
 * triggers reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class OGAdMgr : Singleton<OGAdMgr>, IOGAdMgr
{
    // put primitive type variable here for better memory usage
    bool m_logEnabled = false;
    /// <summary>
    /// Set to true only by ShowBanner(position, startIndex), and cleared by HideBanner and at the
    /// start of each such show; callers read it through IsShowingBannerAd.
    /// </summary>
    bool m_isShowingBanner = false;
    /// <summary>
    /// Becomes true once AutoRefreshBannerCoroutine starts, and nothing in this class clears it, so
    /// from then on RefreshBannerIfNeeded does nothing and the coroutine alone drives banner
    /// reloads.
    /// </summary>
    bool m_enableAutoRefreshBanner = false;

    OGAdAdmob m_admob;
    OGAdChartboost m_chartboost;
    OGAdUnity m_unity;
    /// <summary>
    /// Persisted model holding the remove-ads flag; IsDisableBannerAndInterstitial loads it lazily,
    /// so it stays null until that property is first read or written.
    /// </summary>
    OGAdMgrDb m_db;
    /// <summary>
    /// Placement handed to every provider at creation; Init and each ShowBanner(position,
    /// startIndex) call replace it.
    /// </summary>
    OGAdPosition m_adPosition = OGAdPosition.BottomCentered;
    /// <summary>
    /// Time of the last banner reload; starting at DateTime.MinValue makes the first
    /// RefreshBannerIfLongerThan call always pass its interval check.
    /// </summary>
    DateTime m_lastRefreshBannerDT = DateTime.MinValue;
    
    public bool LogEnabled
    {
        get
        {
			return m_logEnabled;
        }
        set
        {
			m_logEnabled = value;
        }
    }

    public OGAdMgrDelegate OnBannerClick { get; set; }	// delegate to be told when Banner Ad is clicked
    public OGAdMgrDelegate OnInterstitialShow { get; set; }	// delegate to be told when Interstitial Ad is ready to show
    public OGAdMgrDelegate OnInterstitialHide { get; set; }	// delegate to be told when Interstitial Ad is going to hide
    public OGAdMgrDelegate OnVideoShow { get; set; }	// delegate to be told when Video Ad is ready to show
    public OGAdMgrDelegate OnVideoHide { get; set; }	// delegate to be told when Video Ad is going to hide
    public OGAdMgrDelegate OnVideoComplete { get; set; }	// delegate to be told when Video Ad is complete

    #region Proj Method

    public void Init(OGAdPosition adPosition) 
    {
    	// With the tech switch off nothing is created, so the three provider fields stay null and
    	// the null checks in the show and query methods skip them.
    	if(OGConstant.EnableTech)
	    {
			m_adPosition = adPosition;

			GameObject go = null;

			// ----- Admob
			go = new GameObject();
	        go.AddComponent<OGAdAdmob>();
            go.name = "~" + typeof(OGAdAdmob);
	        go.transform.parent = this.gameObject.transform;
	        m_admob = go.GetComponent<OGAdAdmob>();
            m_admob.AdName = OGAdName.OGAdAdmob.ToString();
	        m_admob.OGAdPosition = m_adPosition;

			// ----- Chartboost
			go = new GameObject();
			go.AddComponent<OGAdChartboost>();
			go.name = "~" + typeof(OGAdChartboost);
			go.transform.parent = this.gameObject.transform;
			m_chartboost = go.GetComponent<OGAdChartboost>();
			m_chartboost.AdName = OGAdName.OGAdChartboost.ToString();
			m_chartboost.OGAdPosition = m_adPosition;

			// ----- Unity
			go = new GameObject();
			go.AddComponent<OGAdUnity>();
			go.name = "~" + typeof(OGAdUnity);
			go.transform.parent = this.gameObject.transform;
			m_unity = go.GetComponent<OGAdUnity>();
            m_unity.AdName = OGAdName.OGAdUnity.ToString();
			m_unity.OGAdPosition = m_adPosition;

			// ----- Enable which AD
			string[] adList = OGUtil.ConvertStringtoStringArray(OG.Remote.Config.OGAdMgrAdEnableString, false);
			if(adList != null && adList.Length > 0)
		    {
				string currAdName = string.Empty;
	            OGAdBase currAd = null;
	            for (int i = 0; i < adList.Length; i++)
	            {
					currAdName = adList[i];

					currAd = m_admob;
					if (currAdName.CompareTo(currAd.AdName) == 0)
                    {
						currAd.EnableAd = true;
                        continue;
                    }

					currAd = m_chartboost;
					if (currAdName.CompareTo(currAd.AdName) == 0)
                    {
						currAd.EnableAd = true;
                        continue;
                    }

					currAd = m_unity;
					if (currAdName.CompareTo(currAd.AdName) == 0)
                    {
						currAd.EnableAd = true;
                        continue;
                    }
                }
			}

			// Remove-ads switches off Admob, the only banner provider; Chartboost and Unity keep
			// whatever enabled state the list gave them.
			if(IsDisableBannerAndInterstitial)
			{
				m_admob.EnableAd = false;
			}

	        // ---------- Init Ad --------------
	        if (m_admob.EnableAd)
	        {
	            m_admob.Init();
	        }

	        if (m_chartboost.EnableAd)
	        {
	        	m_chartboost.Init();
	        }

	        if (m_unity.EnableAd)
	        {
        		m_unity.Init();
	        }
        }
    }

    public bool IsShowingBannerAd
    {
        get
        {
            return m_isShowingBanner;
        }
    }

    public void ShowBannerIfConditionsAndTimingOk()
    {
    	if (!OGConstant.EnableTech)
	    {
    		if(LogEnabled)
			{
				Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Tech disable.");
			}
			return;
	    }

		if(IsDisableBannerAndInterstitial)
		{
			if (LogEnabled)
			{
	            Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Aleardy buy remove ads.");
	        }
	        return;
		}

		// Key under which OGUtil records when a banner was last allowed; the remote timing string
		// decides how long must pass before the next one.
		string id = "OGAdMgrBannerShowTimingId";

		if (!OGUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGAdMgrBannerShowTimingString, id))
		{
			if (LogEnabled)
			{
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Timing is not ok to show banner.");
            }
			return;
		}

		// The time is stamped before showing, so the wait restarts even when ShowBanner finds no
		// banner to show; interstitials, by contrast, are stamped only after a successful show.
		OGUtil.SetTimeInSecondsReached(id);
    	ShowBanner(m_adPosition, 0);
    }

    public void HideBanner()
    {
        OGAdBase currAd = null;

    	// The flag is cleared before hiding, and only Admob is hidden because it is the only
    	// provider the banner path ever shows.
    	m_isShowingBanner = false;

    	currAd = m_admob;
        if (currAd != null && currAd.EnableAd)
        {
			currAd.HideBanner();
        }
    }

    public void RefreshBannerIfNeeded()
    {
    	// Skipped once the auto-refresh coroutine has taken over and after remove-ads is bought.
    	// The remote interval limits reloads: with 60 seconds, a call 40 seconds after the last
    	// reload does nothing.
    	if (OGConstant.EnableTech && !IsDisableBannerAndInterstitial && !m_enableAutoRefreshBanner)
	    {
    		RefreshBannerIfLongerThan(OG.Remote.Config.OGAdMgrBannerAutoRefreshIntervalInSeconds);
    	}
    }

    /// <summary>
    /// The caller must run this through StartCoroutine. It reloads the banner every
    /// intervalInSeconds with no further interval check, and it ends once remove-ads is set, since
    /// the flag is checked before each wait. With the tech switch off it ends at once without
    /// setting the auto-refresh flag.
    /// </summary>
    public IEnumerator AutoRefreshBannerCoroutine(int intervalInSeconds)
    {
    	if (OGConstant.EnableTech)
	    {
    		m_enableAutoRefreshBanner = true;

	    	while(!IsDisableBannerAndInterstitial)
	    	{
	    		yield return new WaitForSeconds(intervalInSeconds);
	    		RefreshBannerIfLongerThan(0);
	    	}
	    }
    }

    public bool ShowInterstitialIfConditionsAndTimingOk()
    {
    	bool didShowInterstitial = false;

    	if (!OGConstant.EnableTech)
	    {
    		if(LogEnabled)
    		{
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Tech disable.");
			}
			return didShowInterstitial;
	    }

		if(IsDisableBannerAndInterstitial)
		{
	        if (LogEnabled)
			{
	            Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Aleardy buy remove ads.");
	        }
	        return didShowInterstitial;
		}

    	// Any failed gate returns false without stamping the interstitial timer.
    	if (!OGUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGAdMgrInterstitialShowTimingString, "OGAdMgrInterstitialShowTimingId"))
		{
			if (LogEnabled)
			{
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "Timing is not ok to show interstitial.");
            }
			return didShowInterstitial;
		}

    	// The timer is stamped only on a real show, so a call that finds no loaded interstitial
    	// leaves the next call free to try again at once.
    	didShowInterstitial = ShowInterstitial(0);

		if(didShowInterstitial)
		{
			OGUtil.SetTimeInSecondsReached("OGAdMgrInterstitialShowTimingId");
		}
		else
		{
			if (LogEnabled)
			{
                Debug.LogFormat("[{0}] {1} {2}", GetType(), MethodInfo.GetCurrentMethod(), "No interstitial show.");
            }
		}

		return didShowInterstitial;
    }

    public bool HasVideo()
    {
    	// True when Unity or Chartboost is enabled and reports a loaded video; Admob is not asked,
    	// and with the tech switch off the result is false.
    	bool hasVideo = false;

		if(OGConstant.EnableTech)
		{
			bool currHasVideo = false;
			OGAdBase currAd = null;

			currAd = m_unity;
			if(currAd != null && currAd.EnableAd)
	        {
	            currHasVideo = currAd.HasVideo;
		        if (currHasVideo)
	            {
					hasVideo = true;
		        }
	        }

			currAd = m_chartboost;
	        if(currAd != null && currAd.EnableAd)
	        {
	            currHasVideo = currAd.HasVideo;
		        if (currHasVideo)
	            {
					hasVideo = true;
		        }
	        }
		}
		
		return hasVideo;
    }

    /// <summary>
    /// Plays a video with no tech, remove-ads or timing check, walking the video order list from
    /// its first entry.
    /// </summary>
    public void ShowVideo()
    {		
    	ShowVideo(0);
    }

    /// <summary>
    /// Hides any current banner, then persists the remove-ads flag that the banner, interstitial
    /// and refresh paths check before doing anything; with the tech switch off nothing happens.
    /// </summary>
    public void DisableBannerAndInterstitial()
	{	
		if (OGConstant.EnableTech)
	    {
			HideBanner();
			IsDisableBannerAndInterstitial = true;
		}
	}

	#endregion

    #region Private Method
    /// <summary>
    /// Both accessors fetch the OGAdMgrDb model from the datastore on first use. The setter stores
    /// true in the model and saves it to disk, and in this class only DisableBannerAndInterstitial
    /// calls it.
    /// </summary>
    bool IsDisableBannerAndInterstitial
    {
		get
		{
    		if (m_db == null)
	        {
	            m_db = OG.Datastore.GetModel<OGAdMgrDb>();
	        }
			return m_db.isDisableBannerAndInterstitial;
		}

		set
		{
    		if (m_db == null)
	        {
	            m_db = OG.Datastore.GetModel<OGAdMgrDb>();
	        }
			m_db.isDisableBannerAndInterstitial = true; 
			OG.Datastore.SaveModelToDisk<OGAdMgrDb>();
		}
	}

    /// <summary>
    /// Central dispatcher for provider events. The JSON must hold adName, methodName and detail
    /// strings, which the three-argument overload always supplies. methodName is compared against
    /// OGAdCallback names, and detail is prefixed for the final log line. For example,
    /// OnInterstitialAdClosed from Admob fires OnInterstitialHide and then asks Admob to load its
    /// next interstitial.
    /// </summary>
    void AdDelegate(string jsonString)
    {
        Dictionary<string, System.Object> dict = OGAdMgr_MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, System.Object>;
		string adName = dict["adName"] as string;
        string methodName = dict["methodName"] as string;
        string detail = string.Empty;

        if (methodName == OGAdCallback.OnBannerAdLoaded.ToString())
        {
            // Only Admob's banner state is tracked, and only through this event; HasBanner and
            // ShowBanner(OGAdBase) read the flag.
            if (adName == m_admob.AdName)
            {
                m_admob.HasBanner = true;
            }
        }
        else if (methodName == OGAdCallback.OnBannerAdFailedToLoad.ToString())
        {
            detail = "error: " + (dict["detail"] as string);
        }
        else if (methodName == OGAdCallback.OnBannerAdOpened.ToString() || methodName == OGAdCallback.OnBannerAdLeftApplication.ToString())
        {
            if (OnBannerClick != null)
            {
                OnBannerClick();
            }
        }
        else if(methodName == OGAdCallback.OnInterstitialAdFailedToLoad.ToString())
        {
			detail = "error: " + (dict["detail"] as string);
			// The failing provider is told to retry after a fixed interval from OGConstantTech; a
			// failure from any other provider name is only logged.
			if (adName == m_admob.AdName)
			{
				m_admob.OnFailedToReceiveInterstitial(OGConstantTech.InterstitialFailReloadTimeIntervalInSecs);
			}
			else if (adName == m_chartboost.AdName)
			{
				m_chartboost.OnFailedToReceiveInterstitial(OGConstantTech.InterstitialFailReloadTimeIntervalInSecs);
			}
        }
        else if(methodName == OGAdCallback.OnInterstitialAdOpened.ToString())
        {
            if (OnInterstitialShow != null)
            {
                OnInterstitialShow();
            }
        }
        else if (methodName == OGAdCallback.OnInterstitialAdClosed.ToString())
        {
            if (OnInterstitialHide != null)
            {
                OnInterstitialHide();
            }

			// Reloading right after close keeps the next interstitial from the same provider ready
			// for the following show.
			if (adName == m_admob.AdName)
			{
				m_admob.LoadInterstitial();
			}
			else if (adName == m_chartboost.AdName)
			{
				m_chartboost.LoadInterstitial();
			}
		}
        else if (methodName == OGAdCallback.OnVideoAdFailedToLoad.ToString())
        {
			// Only Chartboost is told about video load failures; a failure from Unity is just
			// logged.
			if (adName == m_chartboost.AdName)
			{
				m_chartboost.OnFailedToReceiveVideo(OGConstantTech.VideoFailReloadTimeIntervalInSecs);
			}
			detail = "error: " + (dict["detail"] as string);
        }
        else if(methodName == OGAdCallback.OnVideoAdOpened.ToString())
        {
            if (OnVideoShow != null)
            {
                OnVideoShow();
            }
        }
        else if (methodName == OGAdCallback.OnVideoAdClosed.ToString())
        {
            if (OnVideoHide != null)
            {
                OnVideoHide();
            }
            
	        // Chartboost is asked to load its next video once one closes; Unity gets no reload
	        // call here.
	        if (adName == m_chartboost.AdName)
	        {
				m_chartboost.LoadVideo();
			}
		}
        else if(methodName == OGAdCallback.OnVideoAdCompleteWithReward.ToString())
        {		
            if (OnVideoComplete != null)
            {
                OnVideoComplete();
            }
			detail = "reward: " + (dict["detail"] as string);
        }

		// "Log" messages carry plain provider text and are printed as they are. Every other event
		// gets the callback marker plus the detail built above, which stays empty for events that
		// set none.
		if (methodName == "Log")
        {
            detail = dict["detail"] as string;
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", adName, methodName, detail);
            }
        }
        else
        {
            if (LogEnabled)
            {
                Debug.LogFormat("<<<<< [Callback] {0} {1} {2}", adName, methodName, detail);
            }
        }
    }

	/// <summary>
	/// Reports Admob's banner state alone, logging it when logging is on; in this class only the
	/// backdoor panel reads it.
	/// </summary>
	bool HasBanner
	{
		get
		{
			bool hasBanner = false;
			bool currHasBanner = false;

			currHasBanner = m_admob.HasBanner;
			if(LogEnabled)
			{
				Debug.LogFormat("[{0}] {1} hasBanner:{2}", typeof(OGAdMgr), m_admob.AdName, currHasBanner);
			}
	        if (currHasBanner)
            {
				hasBanner = true;
	        }

	        return hasBanner;
		}
	}

    /// <summary>
    /// Hides the current banner, then walks the banner order list from startIndex. Only entries
    /// naming Admob are tried, and the loop stops at the first one whether or not it showed. If
    /// nothing showed and the list's first entry, whatever startIndex is, names an enabled Admob,
    /// its banner is shown without the HasBanner check. For example, with order "OGAdAdmob" and no
    /// banner loaded yet, ShowBanner(currAd) returns false, yet the fallback still shows Admob and
    /// sets the flag.
    /// </summary>
    void ShowBanner(OGAdPosition adPosition, int startIndex)
    {
        HideBanner();

		m_adPosition = adPosition;
    	m_isShowingBanner = false;

		string[] adList = OGUtil.ConvertStringtoStringArray(OG.Remote.Config.OGAdMgrBannerOrderString, false);
		
        if (adList != null && adList.Length > 0)
        {
            string currAdName = string.Empty;
            OGAdBase currAd = null;
            for (int i = startIndex; i < adList.Length; i++)
            {
                currAdName = adList[i];

                currAd = m_admob;
                if (!m_isShowingBanner && currAd != null && currAdName.CompareTo(currAd.AdName) == 0)
                {
	                m_isShowingBanner = ShowBanner(currAd);
                    break;
                }
            }

            string name0 = adList[0];
            if(!m_isShowingBanner)
            {
	            currAd = m_admob;
	            if (currAd != null && currAd.EnableAd 
	            	&& !m_isShowingBanner
	            	&& name0.CompareTo(currAd.AdName) == 0)
	            {
			        currAd.ShowBanner();
			        m_isShowingBanner = true;
	        	}
	        }

	        if (m_isShowingBanner)
			{
				if (m_logEnabled)
				{
			        // Whenever the flag is set, currAd is Admob, since it is the only provider
			        // this method can show.
			        Debug.LogFormat("[{0}] ShowBanner name:{1}", GetType().Name, currAd.AdName);
			    }
		    }
		    else
		    {
				if (m_logEnabled)
				{
			        Debug.LogFormat("[{0}] No Ad Show", GetType().Name);
			    }
		    }
		}
    }

    /// <summary>
    /// Returns true only after calling the provider's ShowBanner, which needs an enabled provider
    /// that reports a loaded banner; otherwise it logs the reason and returns false.
    /// </summary>
    bool ShowBanner(OGAdBase currAd)
    {
        if (currAd == null)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is null.");
            }
            return false;
        }

        if (!currAd.EnableAd)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is disable Ad.");
            }
            return false;
        }
        
        if (!currAd.HasBanner)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "no banner.");
            }
            return false;
        }

        currAd.ShowBanner();
        return true;
    }

    /// <summary>
    /// Reloads Admob's banner when at least intervalInSeconds have passed since the last reload,
    /// measured with DateTime.Now. With a 30-second interval, a call 20 seconds after the last
    /// reload does nothing and one 31 seconds after reloads; an interval of 0 always passes. The
    /// time is stamped even when Admob is disabled and nothing loads.
    /// </summary>
    void RefreshBannerIfLongerThan(int intervalInSeconds = 0)
    {
    	if(DateTime.Now >= m_lastRefreshBannerDT.AddSeconds(intervalInSeconds))
    	{
    		m_lastRefreshBannerDT = DateTime.Now;
    		OGAdBase currAd = null;
    		currAd = m_admob;
    		if (currAd != null && currAd.EnableAd)
    		{
    			currAd.LoadBanner();
    		}
    	}
	}

    /// <summary>
    /// Requests interstitials from Admob and Chartboost where each is enabled; in this class only
    /// the backdoor panel calls it.
    /// </summary>
    void LoadInterstitial()
    {
        OGAdBase currAd = null;

    	currAd = m_admob;
        if (currAd != null && currAd.EnableAd)
        {
        	currAd.LoadInterstitial();
        }

        currAd = m_chartboost;
        if (currAd != null && currAd.EnableAd)
        {
        	currAd.LoadInterstitial();
        }
    }
	
    /// <summary>
    /// Walks the interstitial order list from startIndex, trying Admob and then Chartboost for
    /// entries that name them, and stops trying once one shows. Names matching neither, such as
    /// Unity, are skipped. With order "OGAdChartboost,OGAdAdmob" and nothing loaded at Chartboost,
    /// the show falls through to Admob. shownAd is not reassigned after a success, so the log names
    /// the provider that actually showed.
    /// </summary>
    bool ShowInterstitial(int startIndex)
    {
		bool didShowInterstitial = false;
		string[] adList = OGUtil.ConvertStringtoStringArray(OG.Remote.Config.OGAdMgrInterstitialOrderString, false);
		
        if (adList.Length > 0)
        {
            string currAdName = string.Empty;
            OGAdBase currAd = null;
            OGAdBase shownAd = null;
            for (int i = startIndex; i < adList.Length; i++)
            {
                currAdName = adList[i];
                
                currAd = m_admob;
                if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !didShowInterstitial)
                {
					didShowInterstitial = ShowInterstitial(currAd);
					shownAd = currAd;
                }
                
                currAd = m_chartboost;
                if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !didShowInterstitial)
                {
                	didShowInterstitial = ShowInterstitial(currAd);
                	shownAd = currAd;
                }
            }

			if (m_logEnabled && didShowInterstitial)
			{
		        Debug.LogFormat("[{0}] Show Interstitial name:{1}", GetType().Name, shownAd.AdName);
		    }
	    }

		return didShowInterstitial;
    }

    /// <summary>
    /// Same three checks as the banner variant, but tested on HasInterstitial before calling the
    /// provider's ShowInterstitial.
    /// </summary>
    private bool ShowInterstitial(OGAdBase currAd)
    {
        if (currAd == null)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is null.");
            }
            return false;
        }

        if (!currAd.EnableAd)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is disable Ad.");
            }
            return false;
        }
        
        if (!currAd.HasInterstitial)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "no interstitial.");
            }
            return false;
        }

        currAd.ShowInterstitial();
        return true;
    }

    /// <summary>
    /// Asks Chartboost alone for a video; in this class only the backdoor panel calls it.
    /// </summary>
    void LoadVideo()
    {
        m_chartboost.LoadVideo();
    }

    /// <summary>
    /// Mirrors ShowInterstitial(int) with Unity and Chartboost as the candidates and HasVideo as
    /// the test. Nothing is returned, so callers cannot tell whether a video played.
    /// </summary>
    void ShowVideo(int startIndex)
    {
		bool didShowVideo = false;
		string[] adList = OGUtil.ConvertStringtoStringArray(OG.Remote.Config.OGAdMgrVideoOrderString, false);
		
        if (adList.Length > 0)
        {
            string currAdName = string.Empty;
            OGAdBase currAd = null;
            OGAdBase shownAd = null;
            for (int i = startIndex; i < adList.Length; i++)
            {
                currAdName = adList[i];

                currAd = m_unity;
                if (currAd !=null && currAdName.CompareTo(currAd.AdName) == 0 && !didShowVideo)
                {
					didShowVideo = ShowVideo(currAd);
					shownAd = currAd;
                }

                currAd = m_chartboost;
                if (currAd != null && currAdName.CompareTo(currAd.AdName) == 0 && !didShowVideo)
                {
                	didShowVideo = ShowVideo(currAd);
                	shownAd = currAd;
                }
		    }

			if (m_logEnabled && didShowVideo)
			{
		        Debug.LogFormat("[{0}] Show Video name:{1}", GetType().Name, shownAd.AdName);
		    }
	    }
	}

    /// <summary>
    /// Returns true only after calling the provider's ShowVideo, which needs an enabled provider
    /// that reports a loaded video.
    /// </summary>
    private bool ShowVideo(OGAdBase currAd)
    {
        if (currAd == null)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is null.");
            }
            return false;
        }

        if (!currAd.EnableAd)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "is disable Ad.");
            }
            return false;
        }
        
        if (!currAd.HasVideo)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1} {2}", GetType().Name, currAd.AdName, "no video.");
            }
            return false;
        }

        currAd.ShowVideo();
        return true;
    }
    #endregion

	#region Backdoor
    static OGBackdoorPanelScript.OnClickEvent fn = null;
    static OGBackdoorPanelScript.OnClickEvent fo = null;

	/// <summary>
	/// Registers debug panel buttons. The buttons that call ShowBanner, ShowInterstitial and
	/// ShowVideo directly skip the tech, remove-ads and timing checks, while the "Conditions &amp;
	/// Timed" buttons go through the public gated methods. Provider-specific buttons are added only
	/// for providers enabled when this runs, so it must come after Init to include them.
	/// </summary>
	public void _AddBackdoorButton()
	{
    	OG.Backdoor.AddTitle("[ OGAdMgr ]");
        OG.Backdoor.AddButton("Enable/Disable Logs", delegate()
        {
			OG.AdMgr.LogEnabled = !OG.AdMgr.LogEnabled;
			OGUtil.SendStatusToBackdoor("AdMgr Log Enabled = " + OG.AdMgr.LogEnabled);
        });
        OG.Backdoor.AddButton("Print Info", delegate()
        {
            Debug.LogFormat("[{0}] Admob Eanble:{3}\nBanner ID:{1}\nInterstitial ID:{2}\n", GetType().Name, m_admob.BannerId, m_admob.InterstitialId, m_admob.EnableAd);
            // The Chartboost signature is masked: the log shows only whether one is set.
            Debug.LogFormat("[{0}] Chartboost Enable:{3}\nChartboost App Id:{1}\nChartboost Signature:{2}\n", GetType().Name, m_chartboost.AppId, string.IsNullOrEmpty(m_chartboost.Signature) ? "(none)" : "****", m_chartboost.EnableAd);
            Debug.LogFormat("[{0}] Unity Enable:{1}\n", GetType().Name, m_unity.EnableAd);
        });
        OG.Backdoor.AddButton("Has  Banner", delegate()
        {
        	string logString = "[OGAdMgr] Has Banner:" + HasBanner;
        	OGUtil.SendStatusToBackdoor(logString);
			Debug.Log(logString);
        });
        OG.Backdoor.AddButton("Show Banner (無條件)", delegate()
        {
            ShowBanner(m_adPosition, 0);
        });
        OG.Backdoor.AddButton("Show Banner (Conditions & Timed)", OG.AdMgr.ShowBannerIfConditionsAndTimingOk);
        OG.Backdoor.AddButton("Hide Banner", OG.AdMgr.HideBanner);
        OG.Backdoor.AddButton("Refresh Banner", delegate()
        {
            RefreshBannerIfLongerThan(0);
        });
        OG.Backdoor.AddButton("Is Showing Banner", delegate()
        {
        	string logString = "[OGAdMgr] IsShowingBannerAd:" + IsShowingBannerAd;
        	OGUtil.SendStatusToBackdoor(logString);
			Debug.Log(logString);
		});
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Has  Interstitial", delegate()
        {
            OGAdBase currAd = null;

            currAd = m_admob;
            if (currAd != null && currAd.EnableAd)
            {
                Debug.LogFormat("[{0}] {1} HasInterstitial:{2}", typeof(OGAdMgr), currAd.AdName, currAd.HasInterstitial);
            }
            else
            {
            	Debug.LogFormat("[{0}] {1} HasInterstitial:{2}", typeof(OGAdMgr), currAd.AdName, false);
            }

            currAd = m_chartboost;
        	if (currAd != null && currAd.EnableAd)
        	{
				Debug.LogFormat("[{0}] {1} HasInterstitial:{2}", typeof(OGAdMgr), currAd.AdName, currAd.HasInterstitial);
			}
			else
            {
            	Debug.LogFormat("[{0}] {1} HasInterstitial:{2}", typeof(OGAdMgr), currAd.AdName, false);
            }
        });
        OG.Backdoor.AddButton("Load Interstitial", OG.AdMgr.LoadInterstitial);
        OG.Backdoor.AddButton("Show Interstitial (無條件)", delegate()
        {
            ShowInterstitial(0);
        });
        OG.Backdoor.AddButton("Show Interstitial (Conditions & Timed)", delegate()
        {
			OG.AdMgr.ShowInterstitialIfConditionsAndTimingOk();
		});
		OG.Backdoor.AddSpacing();
		OG.Backdoor.AddButton("Has  Video", delegate()
        {
            Debug.LogFormat("[{0}] HasVideo:{1}", typeof(OGAdMgr), HasVideo());

            OGAdBase currAd = null;

            currAd = m_unity;
            if (currAd != null && currAd.EnableAd)
            {
                Debug.LogFormat("[{0}] {1} HasVideo:{2}", typeof(OGAdMgr), currAd.AdName, currAd.HasVideo);
            }
            else
            {
            	Debug.LogFormat("[{0}] {1} HasVideo:{2}", typeof(OGAdMgr), currAd.AdName, false);
            }

            currAd = m_chartboost;
        	if (currAd != null && currAd.EnableAd)
        	{
				Debug.LogFormat("[{0}] {1} HasVideo:{2}", typeof(OGAdMgr), currAd.AdName, currAd.HasVideo);
			}
			else
            {
            	Debug.LogFormat("[{0}] {1} HasVideo:{2}", typeof(OGAdMgr), currAd.AdName, false);
            }
		});
        OG.Backdoor.AddButton("Load Video", delegate()
        {
			LoadVideo();
		});
        OG.Backdoor.AddButton("Show Video", delegate()
        {
			ShowVideo(0);
		});
		OG.Backdoor.AddSpacing();
		if (m_admob != null && m_admob.EnableAd)
        {
			OG.Backdoor.AddButton("Show Banner Admob", delegate()
	        {
	            ShowBanner(m_admob);
	        });
	        OG.Backdoor.AddButton("Show Interstitial Admob", delegate()
	        {
				ShowInterstitial(m_admob);
			});
		}
		if (m_chartboost != null && m_chartboost.EnableAd)
        {
			OG.Backdoor.AddButton("Show Interstitial Chartboost", delegate()
	        {
				ShowInterstitial(m_chartboost);
			});
			OG.Backdoor.AddButton("Show Video Chartboost", delegate()
	        {
				ShowVideo(m_chartboost);
			});
		}
		if (m_unity != null && m_unity.EnableAd)
        {
			OG.Backdoor.AddButton("Show Video Unity", delegate()
	        {
				ShowVideo(m_unity);
			});
		}
		OG.Backdoor.AddSpacing();
    }
    #endregion

    #region Callback From Native
    /// <summary>
    /// Packs a native event into the same JSON form that AdDelegate(string) parses, so both paths
    /// share one dispatcher and its dictionary lookups always find their three keys.
    /// </summary>
    void AdDelegate(string adName, string methodName, string detail)
    {
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("adName", adName);
		dict.Add("methodName", methodName);
		dict.Add("detail", detail);
		AdDelegate(OGAdMgr_MiniJSON.Json.Serialize(dict));
    }

    /// <summary>
    /// Native event entry for Admob, tagged with Admob's AdName so the dispatcher routes it to
    /// m_admob.
    /// </summary>
    public void __AdmobAdDelegate(string methodName, string detail)
    {
        AdDelegate(m_admob.AdName, methodName, detail);
    }

    /// <summary>
    /// Native event entry for Unity, tagged with Unity's AdName; the dispatcher acts on it only
    /// where it checks Unity or the method name alone, as for the video delegates.
    /// </summary>
    public void __UnityDelegate(string methodName, string detail)
    {
        AdDelegate(m_unity.AdName, methodName, detail);
    }
    #endregion
}
