/*
 * Runs the results screen at the end of a run. On enable it records the run's score and coins,
 * tints the background, then reveals the objects in m_listOrderExecute one at a time through
 * Execute. Revealing the first one picks the next bike to buy and grows a progress bar from the
 * coins held before the run toward the current total. ScaleRoutine and ProgressBarAnimFinished
 * then either continue the reveal or, once the price is reached, open the shop popup. The bar's x
 * scale maps linearly to coins, with full scale 23.08 equal to carPrice.
 */
using UnityEngine;
using System.Collections.Generic;

public class RResults : MonoBehaviour
{
	// Variables
	public GameObject m_objectScore = null;
	public GameObject m_objectBest = null;
	public GameObject m_bg = null;

	public List<GameObject> m_listUI;
	public List<Color> m_listColors;

	public AudioClip m_audioShow = null;
	public AudioClip m_audioCurrency = null;
	public AudioClip m_audioCompleteProgress = null;

	private int m_currentIndex = 0;

	public List<GameObject> m_listOrderExecute;
	public GameObject m_objectUnlocked = null;
	public OLabel m_labelToGo = null;

	public GameObject m_objectProgress = null;
	public GameObject m_objectProgressRoot = null;
	public GameObject m_objectUnlockRoot = null;

	public ObjectAnimator m_animatorObject = null;

	public OLabel m_labelPrice = null;

	public RShopPopup m_scriptShop = null;

	private float pricePercentage;
	private int carPrice;
	private bool m_isAnimating = false;
	private bool m_isShowingShop = false;
	private float gameCurrency;
	private float targetCurrency;
	private RCharacterCar currentCar;
	private bool hasCar;
	private int previousPrice = -1;

	public SpriteRenderer m_rendererCar = null;

	// Use this for initialization
	void OnEnable()
	{
		// Without a live character there is no run data to save or show, so the screen is left
		// untouched.
		if(RCharacter.instance == null)
		{ 
			return;
		}

		OG.Datastore.db.SetScore(RCharacter.instance.m_currentScore);
		OG.Datastore.db.lastCoinsEarned = RCharacter.instance.m_currentCoins;
		OG.Datastore.db.totalCoinsEarned += OG.Datastore.db.lastCoinsEarned;

		OG.EngineDmz.ResultScene_AfterScoreSavedToDb();
		OG.EngineDmz.OGAnalytics_OnCoinEarned(RCharacter.instance.m_currentCoins, "Flip");

		OG.EngineDmz.GameScene_OnGameEnd();

		m_bg.GetComponent<SpriteRenderer>().color = m_listColors[RCharacter.instance.m_currentBGIndex];
		LeanTween.alpha(m_bg, 0.3f, 0.2f);

		// A non-negative hasUnlocked shows the unlock badge and loops its scale between 0.8 and
		// 0.9.
		if(RCharacter.instance.hasUnlocked >= 0)
        {
			LeanTween.cancel(m_animatorObject.gameObject);
			m_animatorObject.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
			LeanTween.scale(m_animatorObject.gameObject, new Vector3(0.9f, 0.9f, 0.9f), 0.2f).setLoopPingPong();

			m_objectUnlocked.SetActive(true);
        }
        else
        {
			m_objectUnlocked.SetActive(false);
		}

		// Every ordered object is hidden and the index is reset, so each enable replays the reveal
		// from the first entry.
		foreach (var go in m_listOrderExecute)
		{
			go.SetActive(false);
		}

		m_isShowingShop = false;

		m_currentIndex = 0;
		Execute(true);
	}

	/// <summary>
	/// Called 1.6 s after the bar fills. It shows the next ordered object without sound, hides the
	/// bar, stores the price on the character and opens the shop scrolled to the chosen bike.
	/// </summary>
	private void ShowShopRoutine()
    {
		Execute(false);
		m_objectProgressRoot.SetActive(false);
		m_isAnimating = false;
		m_labelPrice.UpdateLabel(currentCar.price + string.Empty);

		RCharacter.instance.m_currentCarPrice = carPrice;

		Singleton<OGameMgr>.Instance.ShowPopup("RShopPopup");
		m_scriptShop.ScrollToCar(RCharacter.instance.m_currentCarToBuyIndex, false);
	}

	// Update is called once per frame
	void Update()
	{
		if(m_isAnimating && !m_isShowingShop)
        {
			// Coins implied by the bar width: carPrice 500 at scale 11.54 gives 250 shown and 250
			// left. The label is rewritten only when that amount changes.
			int priceLeft = carPrice - Mathf.FloorToInt(m_objectProgress.transform.localScale.x / 23.08f * carPrice);

			if(previousPrice != priceLeft)
            {
				m_labelToGo.UpdateLabel(Mathf.FloorToInt(m_objectProgress.transform.localScale.x / 23.08f * carPrice) + "/" + carPrice + " TO NEW BIKE");

				previousPrice = priceLeft;
			}
		}
	}

	/// <summary>
	/// A full bar schedules the shop once, guarded by m_isShowingShop, and snaps the bar to full
	/// width. Otherwise the sequence advances after 0.5 s and the label shows the real coin total.
	/// </summary>
	private void ProgressBarAnimFinished()
    {
		int priceLeft = carPrice - Mathf.FloorToInt(m_objectProgress.transform.localScale.x / 23.08f * carPrice);

		if (priceLeft <= 0)
        {
			if (!m_isShowingShop)
            {
				m_labelToGo.UpdateLabel(carPrice + "/" + carPrice + " TO NEW BIKE");
				m_isShowingShop = true;
				LeanTween.delayedCall(1.6f, ShowShopRoutine);

				LeanTween.scale(m_objectProgressRoot, new Vector3(1.1f, 1.1f, 1.1f), 0.2f).setLoopCount(2).setLoopPingPong();

				LeanTween.cancel(m_objectProgress);

				m_objectProgress.transform.localScale = new Vector3(23.08f, 0.8f, 1f);

				Singleton<OAudioMgr>.Instance.PlaySFX(m_audioCompleteProgress);
			}
		}
        else
        {
			LeanTween.delayedCall(0.5f, () => Execute());
			m_isAnimating = false;
			LeanTween.cancel(m_objectProgress);

			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioCurrency);
			m_labelToGo.UpdateLabel(OG.Datastore.db.TotalCoins + "/" + carPrice + " TO NEW BIKE");
		}
	}

	/// <summary>
	/// Shows the next ordered object and advances the index, and does nothing once past the list.
	/// Reaching index 2 immediately shows the following object too, and reaching index 1 runs the
	/// bike selection.
	/// </summary>
	private void Execute(bool sounds = true)
	{
		if (m_currentIndex >= m_listOrderExecute.Count)
			return;

		m_listOrderExecute[m_currentIndex].SetActive(true);
		m_currentIndex++;

		if(m_currentIndex == 2)
        {
			Execute();
		}
		else if (m_currentIndex == 1)
		{
			int index = 0;

			gameCurrency = OG.Datastore.db.TotalCoins;
			hasCar = false;

			float maxPrice = 99999f;

			int setIndex = OG.Datastore.db.gameResultsCurrentCar;

			foreach(RCharacterCar c in RCharacter.instance.m_listCar)
            {
				if(c.m_unlockIndex == setIndex && c.unlocked)
                {
					// setIndex was read before the loop, so this bump changes only the stored
					// value, not this search.
					OG.Datastore.db.gameResultsCurrentCar++;
                }

				// Keeps the cheapest locked, unscored bike in the current unlock tier priced at
				// least m_currentCarPrice. With qualifying prices 300 then 200, maxPrice drops to
				// 300 and 200 then replaces it.
				if(c.m_unlockIndex == setIndex && c.score <= 0 && !c.unlocked && c.price < maxPrice && c.price > RCharacter.instance.m_currentCarPrice - 1)
                {
					m_labelToGo.UpdateLabel(gameCurrency + "/" + c.price + " TO NEW BIKE");
					pricePercentage = gameCurrency / c.price;
					carPrice = c.price;
					currentCar = c;

					hasCar = true;

					RCharacter.instance.m_currentCarToBuy = c;
					RCharacter.instance.m_currentCarToBuyIndex = index;

					m_rendererCar.sprite = c.spriteCar;
					maxPrice = c.price;

					float barPoint = (float)RCharacter.instance.m_previousCurrency / carPrice;
					if (barPoint >= 1f)
						barPoint = 1f;

					m_objectProgress.transform.localScale = new Vector3(23.08f * barPoint, 0.8f, 1f);
				}

				index++;
			}

            if (hasCar)
            {
				m_isAnimating = true;

				m_objectProgressRoot.SetActive(true);
				m_objectUnlockRoot.SetActive(false);

				targetCurrency = carPrice - gameCurrency;

				// Scheduled once, for the bike the loop settled on.
				LeanTween.delayedCall(0.5f, ScaleRoutine);
			}
			else
            {
				// With no bike to aim for, the bar is skipped and the next object is shown
				// straight away.
				m_objectProgressRoot.SetActive(false);
				m_objectUnlockRoot.SetActive(false);

				Execute();
			}
		}


		// Recursive calls use the default, so they play the show sound even when the outer call
		// was silent.
		if (sounds)
		{
			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow, 0.9f);
		}
	}

	private void ScaleRoutine()
    {
		float barPoint = (float)RCharacter.instance.m_previousCurrency / carPrice;
		if (barPoint >= 1f)
			barPoint = 1f;

		m_objectProgress.transform.localScale = new Vector3(23.08f * barPoint, 0.8f, 1f);

		if (pricePercentage >= 1f)
			pricePercentage = 1f;

        // If coins before the run already cover the price, it finishes at once; if the run gained
        // no coins, it moves on; otherwise it tweens to the current total over 1.5 s.
        if (RCharacter.instance.m_previousCurrency >= carPrice)
        {
			ProgressBarAnimFinished();
		}
        else if (RCharacter.instance.m_previousCurrency == gameCurrency)
        {
			Execute();
        }
        else
        {
			LeanTween.scale(m_objectProgress, new Vector3(23.08f * pricePercentage, 0.8f, 1f), 1.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(delegate ()
			{
				ProgressBarAnimFinished();
			});
		}
	}
}
