using System;
using UnityEngine;
using OGPush_SimpleJSON;

/// <summary>
/// Asks the player to rate the app on its store page: the plain prompt whenever asked, the prompt
/// with coins until the player has rated. A player who declines the plain prompt is asked for
/// feedback, which the plug-in sends to the server host.
/// </summary>
public class OGRateUs : Singleton<OGRateUs>, IOGRateUs
{
    public delegate void OnRateUsAlertShownDelegate();
    public delegate void OnRateUsAlertClosedDelegate();
    public delegate void OnRateUsTutorialClosedDelegate();

    // The ask alert's buttons, the cancel button first.
    const string LaterButtonTitle = "No, Thanks";
    const string RateButtonTitle = "Rate Now";
    const int RateButtonIndex = 1;
    const string OkButtonTitle = "OK";

    string m_sku;
    string m_appleAppId;
    string m_androidPackageName;
    string m_serverHost;
    int m_maxNumOfFeedbackPrompt;
    string m_askTitle;
    string m_askMessage;
    string m_thankTitle;
    string m_thankMessage;
    string m_askTitleIncent;
    string m_askMessageIncent;
    string m_thankTitleIncent;
    string m_thankMessageIncent;
    OGRateUsDb m_db;
    AndroidJavaObject m_jo;

    public bool LogEnabled { get; set; }
    public OnRateUsAlertShownDelegate onRateUsAlertShownDelegate { get; set; }
    public OnRateUsAlertClosedDelegate onRateUsAlertClosedDelegate { get; set; }
    public OnRateUsTutorialClosedDelegate onRateUsTutorialClosedDelegate { get; set; }

    public void Init(string sku, string appleAppId, string androidPackageName, string serverHost,
        int maxNumOfFeedbackPrompt,
        string askTitle, string askMessage,
        string thankTitle, string thankMessage,
        string askTitleIncent, string askMessageIncent,
        string thankTitleIncent, string thankMessageIncent)
    {
        m_sku = sku;
        m_appleAppId = appleAppId;
        m_androidPackageName = androidPackageName;
        m_serverHost = serverHost;
        m_maxNumOfFeedbackPrompt = maxNumOfFeedbackPrompt;
        m_askTitle = askTitle;
        m_askMessage = askMessage;
        m_thankTitle = thankTitle;
        m_thankMessage = thankMessage;
        m_askTitleIncent = askTitleIncent;
        m_askMessageIncent = askMessageIncent;
        m_thankTitleIncent = thankTitleIncent;
        m_thankMessageIncent = thankMessageIncent;
    }

    public void ShowNonincentRateUs()
    {
        ShowAskAlert(m_askTitle, m_askMessage, delegate(bool willRate)
        {
            if (willRate)
            {
                Rate(m_thankTitle, m_thankMessage);
            }
            else
            {
                ShowAlertToFeedback();
            }
        });
    }

    /// <summary>
    /// The incentive is offered until the player has rated; its coins come from the remote config.
    /// </summary>
    public bool ShowIncentRateUsIfConditionsOk()
    {
        if (Db.isRated)
        {
            if (LogEnabled)
            {
                Debug.LogFormat("[{0}] {1}", GetType().Name, "Already rated.");
            }
            return false;
        }

        int coins = OG.Remote.Config.OGRateUsIncentCoins;
        ShowAskAlert(m_askTitleIncent, string.Format(m_askMessageIncent, coins), delegate(bool willRate)
        {
            if (willRate)
            {
                OG.EngineDmz.OnRateUs_WillRewardIncentive();
                Rate(string.Format(m_thankTitleIncent, coins), string.Format(m_thankMessageIncent, coins));
            }
        });
        return true;
    }

    /// <summary>
    /// Like the interstitial, the time is stamped only after the prompt showed.
    /// </summary>
    public bool ShowIncentRateUsIfConditionsAndTimingOk()
    {
        string id = "OGRateUsShowTimingId";

        if (!OGUtil.CheckTimeInSecondsReached(OG.Remote.Config.OGRateUsShowTimingString, id))
        {
            return false;
        }

        bool didShow = ShowIncentRateUsIfConditionsOk();
        if (didShow)
        {
            OGUtil.SetTimeInSecondsReached(id);
        }
        return didShow;
    }

    /// <summary>
    /// The keyboard opens in alert mode with the prefilled message; its text goes to the plug-in.
    /// </summary>
    public void ShowAlertToFeedback()
    {
        if (Db.numOfFeedbackPrompt >= m_maxNumOfFeedbackPrompt)
        {
            return;
        }

        Db.numOfFeedbackPrompt++;
        OG.Datastore.SaveModelToDisk<OGRateUsDb>();

        Singleton<OGNativeKeyboard>.Instance.OpenKeyboard(OGConstantTech.FeedbackPrefillMessage, SendFeedback,
            TouchScreenKeyboardType.Default, true, true, false, true);
    }

    OGRateUsDb Db
    {
        get
        {
            if (m_db == null)
            {
                m_db = OG.Datastore.GetModel<OGRateUsDb>();
            }
            return m_db;
        }
    }

    void ShowAskAlert(string title, string message, Action<bool> onClosed)
    {
        Singleton<OGNativeAlert>.Instance.ShowAlert(title, message, LaterButtonTitle, RateButtonTitle, delegate(int buttonIndex)
        {
            if (onRateUsAlertClosedDelegate != null)
            {
                onRateUsAlertClosedDelegate();
            }
            onClosed(buttonIndex == RateButtonIndex);
        });

        if (onRateUsAlertShownDelegate != null)
        {
            onRateUsAlertShownDelegate();
        }
    }

    /// <summary>
    /// Saved as rated before the store opens, so the incentive is never offered again.
    /// </summary>
    void Rate(string thankTitle, string thankMessage)
    {
        Db.isRated = true;
        OG.Datastore.SaveModelToDisk<OGRateUsDb>();

        Singleton<OGNativeAppStore>.Instance.OpenDeviceAppStore(m_appleAppId, m_androidPackageName);
        Singleton<OGNativeAlert>.Instance.ShowAlert(thankTitle, thankMessage, OkButtonTitle, null);
    }

    void SendFeedback(string feedback)
    {
        if (Application.isEditor)
            return;

        var jsonObject = new JSONClass();
        jsonObject.Add("serverHost", new JSONData(m_serverHost));
        jsonObject.Add("sku", new JSONData(m_sku));
        jsonObject.Add("feedback", new JSONData(feedback));

        if (m_jo == null)
            m_jo = new AndroidJavaObject("com.rentelor." + typeof(OGRateUs));
        m_jo.Call("SendFeedback", jsonObject.ToString());
    }
}
