/*
 * Shows the player's cars as a horizontal carousel that snaps the nearest entry to the centre. The
 * player can pick an unlocked car or try to buy a locked one with coins. OnEnable restyles every
 * button from RCharacter's car list and moves the camera, home and results views to y 100. Update
 * either eases the scroll content toward m_currentObject or, while the player drags, picks
 * whichever button is nearest the centre; the drag handlers switch between these through m_eState
 * and m_isCenterObject. ScrollToCar starts a crate-drop sequence that sets m_isCrate, which
 * freezes Update and is the only state in which BuyCar spends coins; a purchase then chains tweens
 * through Expand, ExpandRoutine, BuyRoutine and BuyRoutine2. ChooseCar and BackButton hide the
 * popup and put the other views back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using static OG;
/// <summary>
/// The drag interfaces let Unity report pointer drags on this object, and those events decide
/// whether the carousel scrolls freely or snaps.
/// </summary>
public class RShopPopup : OPopupScene , IEndDragHandler, IDragHandler 
{
    
	//====================================
	//	Inspector-set variables
	//====================================
	public List<ShopButton> m_listDefault;
    public Sprite m_spriteLocked;
    public GameObject m_objectCamera;
    public GameObject m_objectHome;
    public GameObject m_objectResults;
    public GameObject m_objectHomeUI;
    public GameObject m_objectResultsUI;
    public GameObject m_objectScroll;
    public GameObject m_objectScrollRect;
    public GameObject m_objectToBuy;
    public GameObject m_objectToScore;
    public GameObject m_objectLocked;
    public GameObject m_objectBackButton;
    public GameObject m_objectPlayButton;
    public GameObject m_objectScrollShop;
    public GameObject m_objectCrate;
    public Sprite m_spriteBought;
    public Sprite m_spriteDefault;

    public AudioClip m_audioUnlock;
    public AudioClip m_audioBuy;
    public AudioClip m_audioCompleteProgress;
    public AudioClip m_audioBox;
    public AudioClip m_audioCharge;
    public AudioClip m_audioBreakBox;
    public AudioClip m_audioDrop;

    public Color m_colorOnSale;
    public Color m_colorBought;
    public Color m_colorScore;
    public Color m_colorTextOnSale;
    public Material m_disabledMaterial;
    public Text m_titleText;
    public Text m_carNameText;
    public OLabel m_labelPrice;
    public OLabel m_labelScore;
    public Text m_textUnlockLabel;
    public Sprite m_spriteBuy;
    public Sprite m_spriteUse;
    public Sprite m_spriteScore;
    public Image m_buttonBuy;
    public GameObject m_objectNewBike;
    public GameObject m_objectNewBikeParticle;
    public GameObject m_objectBuy;
    public GameObject m_objectParticle;
    public Text m_labelNewUnlock;
    public GameObject m_objectBack;

    /// <summary>
    /// OnDrag sets DRAG, OnEndDrag sets DRAGEND and OnEnable sets IDLE; Update only starts snapping
    /// once this is DRAGEND and the scroll has slowed down.
    /// </summary>
    private DragState m_eState;
    /// <summary>
    /// When true, Update eases the content toward m_currentObject and locks horizontal scrolling;
    /// when false, it follows whichever button is near the centre.
    /// </summary>
    private bool m_isCenterObject;
    /// <summary>
    /// The button whose local x the scroll content is moved to, by negating it, so that button sits
    /// in the centre.
    /// </summary>
    private GameObject m_currentObject;
    private ShopButton m_currentShopButton;
    /// <summary>
    /// The car index that PlayButton and btn_use act on; OnEnable, ScrollToCar and the free-scroll
    /// branch of Update set it.
    /// </summary>
    private int m_currentIndex;
    /// <summary>
    /// True from ScrollToCar until BuyRoutine, BackButton or the next OnEnable; while set, Update
    /// returns at once and BuyCar is allowed to spend coins.
    /// </summary>
    private bool m_isCrate;
    /// <summary>
    /// ScrollToCar sets this to true; ChooseCar calls RetryButton only when it and m_hasBought are
    /// both true.
    /// </summary>
    private bool m_isSuggested;
    /// <summary>
    /// Starts true and OnEnable restores it; ScrollToCar clears it and a successful purchase in
    /// BuyCar sets it again, so choosing a suggested car that was not bought triggers no retry.
    /// </summary>
    private bool m_hasBought = true;
    
    //====================================
	//	OPopupScene virtual routine
	//====================================
    public override void OnEnable()
    {
        base.OnEnable();
        transform.position = Vector3.zero;
        int carIndex = 0;
        // Each car's button is restyled from its unlocked flag and score requirement. If the car
        // list is empty, nothing in this loop runs, and m_eState keeps its previous value.
        foreach (RCharacterCar car in RCharacter.instance.m_listCar)
        {
            // An unlocked car shows its normal materials and spinning wheels.
            if (car.unlocked)
            {
                m_listDefault[carIndex].body.sprite = car.spriteCar;
                m_listDefault[carIndex].text.text = string.Empty;
                m_listDefault[carIndex].textName.text = string.Empty;
                m_listDefault[carIndex].text.color = Color.white;
                m_listDefault[carIndex].body.gameObject.SetActive(true);
                m_listDefault[carIndex].container.GetComponent<Image>().color = m_colorBought;
                m_listDefault[carIndex].wheelback.GetComponent<Rotater>().enabled = true;
                m_listDefault[carIndex].wheelfront.GetComponent<Rotater>().enabled = true;
                m_listDefault[carIndex].wheelback.gameObject.SetActive(true);
                m_listDefault[carIndex].wheelfront.gameObject.SetActive(true);
                m_listDefault[carIndex].star.gameObject.SetActive(false);
                m_listDefault[carIndex].body.material = null;
                m_listDefault[carIndex].wheelback.material = null;
                m_listDefault[carIndex].wheelfront.material = null;
            }
            else
            {
                // A locked car with a score requirement is drawn with the disabled material and
                // still wheels.
                if (car.score > 0)
                {
                    m_listDefault[carIndex].body.sprite = car.spriteCar;
                    m_listDefault[carIndex].text.text = string.Empty;
                    m_listDefault[carIndex].textName.text = string.Empty;
                    m_listDefault[carIndex].body.gameObject.SetActive(false);
                    m_listDefault[carIndex].text.color = Color.white;
                    m_listDefault[carIndex].wheelback.gameObject.SetActive(true);
                    m_listDefault[carIndex].wheelfront.gameObject.SetActive(true);
                    m_listDefault[carIndex].wheelback.GetComponent<Rotater>().enabled = false;
                    m_listDefault[carIndex].wheelfront.GetComponent<Rotater>().enabled = false;
                    m_listDefault[carIndex].body.gameObject.SetActive(true);
                    m_listDefault[carIndex].container.GetComponent<Image>().color = m_colorBought;
                    m_listDefault[carIndex].star.gameObject.SetActive(false);
                    m_listDefault[carIndex].body.material = m_disabledMaterial;
                    m_listDefault[carIndex].wheelback.material = m_disabledMaterial;
                    m_listDefault[carIndex].wheelfront.material = m_disabledMaterial;
                }
                else
                {
                    // A locked car with no score requirement looks the same as the score case,
                    // except its text uses m_colorTextOnSale instead of white.
                    m_listDefault[carIndex].body.sprite = car.spriteCar;
                    m_listDefault[carIndex].text.text = string.Empty;
                    m_listDefault[carIndex].textName.text = string.Empty;
                    m_listDefault[carIndex].body.gameObject.SetActive(false);
                    m_listDefault[carIndex].text.color = m_colorTextOnSale;
                    m_listDefault[carIndex].wheelback.gameObject.SetActive(true);
                    m_listDefault[carIndex].wheelfront.gameObject.SetActive(true);
                    m_listDefault[carIndex].wheelback.GetComponent<Rotater>().enabled = false;
                    m_listDefault[carIndex].wheelfront.GetComponent<Rotater>().enabled = false;
                    m_listDefault[carIndex].body.gameObject.SetActive(true);
                    m_listDefault[carIndex].container.GetComponent<Image>().color = m_colorBought;
                    m_listDefault[carIndex].star.gameObject.SetActive(false);
                    m_listDefault[carIndex].body.material = m_disabledMaterial;
                    m_listDefault[carIndex].wheelback.material = m_disabledMaterial;
                    m_listDefault[carIndex].wheelfront.material = m_disabledMaterial;
                }
            }
            m_eState = DragState.IDLE;
            // Every button starts at scale 0.8; Update later enlarges the centred one to 2.3.
            m_listDefault[carIndex].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            carIndex++;
        }
        int index;
        // A negative hasUnlocked means nothing new was unlocked. Otherwise the new car is centred
        // and the banner is shown; the value is not cleared here.
        if (RCharacter.instance.hasUnlocked >= 0)
        {
            index = RCharacter.instance.hasUnlocked;
            m_labelNewUnlock.text = "New Bike Unlocked!";
            m_objectNewBike.SetActive(true);
            m_currentIndex = index;
        }
        else
        {
            index = RCharacter.instance.m_currentCar;
            m_labelNewUnlock.text = "New Bike to Unlock!";
            m_objectNewBike.SetActive(false);

        }
        // Setting this target with m_isCenterObject true makes Update snap to this car on the next
        // frame.
        m_currentObject = m_listDefault[index].gameObject;
        m_isCenterObject = true;
        m_buttonBuy.sprite = m_spriteUse;
        m_carNameText.text = RCharacter.instance.m_listCar[index].name;
        m_objectBack.SetActive(true);
        m_objectToBuy.SetActive(false);
        m_objectToScore.SetActive(false);
        m_objectNewBikeParticle.SetActive(false);
        // The camera, home and results views are lifted to y 100 while the popup is open;
        // ChooseCar, BackButton and btn_back set them back to 0.
        m_objectCamera.transform.localPosition = new Vector3(m_objectCamera.transform.localPosition.x, 100, 0);
        m_objectHome.transform.localPosition = new Vector3(0, 100, 0); 
        m_objectResults.transform.localPosition = new Vector3(0, 100, 0); 
        m_objectHomeUI.SetActive(false);
        m_objectResultsUI.SetActive(false);
        // Stops the looping pulse that ScrollToCar started, then restores the normal scale.
        LeanTween.cancel(m_objectBuy);
        m_objectBuy.transform.localScale = new Vector3(1, 1, 1);
        m_currentIndex = index;
        // Layer 5 is Unity's built-in UI layer; ChooseCar and BackButton put the particle back on
        // layer 0.
        m_objectParticle.layer = 5;
        m_objectParticle.transform.position = new Vector3(17.65f, 8.15f,10);
        m_textUnlockLabel.gameObject.SetActive(false);
        // Jumps the content straight to the target without waiting for the lerp. For example, a
        // button at local x 12 puts the content at x -12.
        m_objectScroll.transform.localPosition = new Vector3(-m_currentObject.transform.localPosition.x, m_objectScroll.transform.localPosition.y, m_objectScroll.transform.localPosition.z);
        m_objectScrollShop.SetActive(true);
        // The crate is hidden, its tweens are stopped, and its rotation and alpha are reset,
        // because a purchase leaves it tilted and faded to zero alpha.
        m_objectCrate.SetActive(false);
        LeanTween.cancel(m_objectCrate);
        m_objectCrate.transform.localEulerAngles = Vector3.zero;
        m_objectCrate.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        m_objectBackButton.SetActive(true);
        m_objectPlayButton.SetActive(true);
        m_isSuggested = false;
        m_hasBought = true;
        m_isCrate = false;

        
    }
    /// <summary>
    /// Centres a chosen car and drops the crate over it, which enters crate mode. That freezes
    /// Update, so everything here is positioned directly rather than eased.
    /// </summary>
    public void ScrollToCar(int index, bool justCenter = false)
    {
        m_currentObject = m_listDefault[index].gameObject;
        m_isCenterObject = true;
        m_buttonBuy.sprite = m_spriteUse;
        m_carNameText.text = RCharacter.instance.m_listCar[index].name;
        // Picks the action sprite: buy when there is no score requirement, score when one is set,
        // and use when the car is unlocked.
        if (!RCharacter.instance.m_listCar[index].unlocked && RCharacter.instance.m_listCar[index].score <= 0)
        {
            m_objectToBuy.SetActive(true);
            m_objectLocked.SetActive(false);
            m_buttonBuy.sprite = m_spriteBuy;
        }
        else if (!RCharacter.instance.m_listCar[index].unlocked && RCharacter.instance.m_listCar[index].score > 0)
        {
            m_buttonBuy.sprite = m_spriteScore;
            m_objectToScore.SetActive(true);
            m_objectToBuy.SetActive(false);
            m_objectLocked.SetActive(false);
            m_labelScore.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[index].score);
        }
        else
        {
            m_buttonBuy.sprite = m_spriteUse;
            m_objectLocked.SetActive(false);
        }
        // ScrollToCarRoutine turns both of these back on right away, so the net result is that
        // m_objectBuy and m_objectBack stay active and the new-bike banner is hidden.
        m_objectBuy.SetActive(false);
        m_objectBack.SetActive(false);
        m_currentIndex = index;
        m_labelPrice.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[index].price);
        ScrollToCarRoutine();
        // This pulse loops until OnEnable or BuyRoutine cancels it.
        LeanTween.scale(m_objectBuy, new Vector3(1.05f, 1.05f, 1.05f), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
        m_objectParticle.layer = 5;
        m_objectParticle.transform.position = new Vector3(17.65f, 8.15f, 10);
        m_objectScroll.transform.localPosition = new Vector3(-m_currentObject.transform.localPosition.x, m_objectScroll.transform.localPosition.y, m_objectScroll.transform.localPosition.z);
        m_objectScrollShop.SetActive(false);
        m_objectCrate.SetActive(true);
        m_isCrate = true;
        m_objectCrate.transform.localScale = new Vector3(1, 1, 1);
        // The crate starts at y 8.6 and bounces down to y 1.4 over one second.
        m_objectCrate.transform.localPosition = new Vector3(0, 8.6f, 0);
        LeanTween.moveLocal(m_objectCrate, new Vector3(0, 1.4f, 0), 1f).setEase(LeanTweenType.easeOutBounce);
        m_titleText.text = string.Empty;
        // Back stays hidden during the crate sequence; BuyRoutine2 shows it again.
        m_objectBackButton.SetActive(false);
        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioDrop, false);
        m_isSuggested = true;
        m_hasBought = false;
    }
    void ScrollToCarRoutine()
    {
        m_objectBuy.SetActive(true);
        m_objectBack.SetActive(true);
        m_objectNewBike.SetActive(false);
    }
    void Update()
    {
        // While the crate sequence runs, all scroll snapping and selection is frozen. BuyRoutine,
        // BackButton and the next OnEnable clear the flag again.
        if (m_isCrate)
            return;
        // Snapping starts only after the drag has ended and horizontal speed is below 100. For
        // example, a fling at -350 keeps scrolling freely until inertia drops it under 100.
        if (Mathf.Abs(m_objectScrollRect.GetComponent<ScrollRect>().velocity.x) < 100f&& m_eState == DragState.DRAGEND)
        {
            m_isCenterObject = true; 
        }
        if (m_isCenterObject)
        {
            // Turning off horizontal scrolling stops ScrollRect inertia from working against the
            // lerp; OnDrag turns it back on.
            m_objectScrollRect.GetComponent<ScrollRect>().horizontal = false;
            // The lerp factor 3 times deltaTime is about 0.05 at 60 fps, so each frame closes
            // roughly 5% of the remaining gap. This gives an easing approach that never quite
            // overshoots.
            m_objectScroll.transform.localPosition = Vector3.Lerp(m_objectScroll.transform.localPosition, new Vector3(-m_currentObject.transform.localPosition.x, m_objectScroll.transform.localPosition.y, m_objectScroll.transform.localPosition.z), 3 * Time.deltaTime);
            int carIndex = 0;
            m_objectToBuy.SetActive(false);
            m_objectToScore.SetActive(false);
            bool hasDone = false;
            foreach (ShopButton shopButton in m_listDefault)
            {
                // Only the first button whose world x lies between -1.67 and 1.67 is enlarged and
                // labelled; hasDone keeps any later match at 0.8. This branch does not change
                // m_currentIndex.
                if (!hasDone && shopButton.gameObject.transform.position.x > -1.67f && shopButton.gameObject.transform.position.x < 1.67f)
                {
                    shopButton.transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
                    m_titleText.text = RCharacter.instance.m_listCar[carIndex].name;
                    m_currentShopButton = m_listDefault[carIndex];
                    m_carNameText.text = RCharacter.instance.m_listCar[carIndex].name;
                    m_labelPrice.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[carIndex].price);
                    // Unlike ScrollToCar, a car with no score requirement shows m_objectLocked and
                    // the score sprite here.
                    if (!RCharacter.instance.m_listCar[carIndex].unlocked && RCharacter.instance.m_listCar[carIndex].score <= 0)
                    {
                        m_objectToBuy.SetActive(false);
                        m_objectLocked.SetActive(true);
                        m_buttonBuy.sprite = m_spriteScore;
                    }
                    else if (!RCharacter.instance.m_listCar[carIndex].unlocked && RCharacter.instance.m_listCar[carIndex].score > 0)
                    {
                        m_buttonBuy.sprite = m_spriteScore;
                        m_objectToScore.SetActive(true);
                        m_objectToBuy.SetActive(false);
                        m_objectLocked.SetActive(false);
                        m_labelScore.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[carIndex].score);
                    }
                    else
                    {
                        m_buttonBuy.sprite = m_spriteUse;
                        m_objectLocked.SetActive(false);
                    }
                    hasDone = true; 
                }
                else
                {
                    shopButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                carIndex++;  
            } 
        }
        else
        {
            // During a free drag a wider window of -2 to 2 is used. The centred button also
            // becomes m_currentObject and m_currentIndex, so the snap target and the play target
            // follow the drag.
            int carIndex = 0;
            bool hasDone = false;
            foreach (ShopButton shopButton in m_listDefault)
            {
                if (!hasDone && shopButton.gameObject.transform.position.x > -2f && shopButton.gameObject.transform.position.x < 2f)
                {
                    m_objectToBuy.SetActive(false);
                    m_objectToScore.SetActive(false);
                    shopButton.transform.localScale = new Vector3(2.3f, 2.3f, 2.3f);
                    m_currentObject = shopButton.gameObject;
                    m_titleText.text = RCharacter.instance.m_listCar[carIndex].name;
                    m_currentShopButton = m_listDefault[carIndex];
                    m_currentIndex = carIndex;
                    m_carNameText.text = RCharacter.instance.m_listCar[carIndex].name;
                    m_labelPrice.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[carIndex].price);
                    if (!RCharacter.instance.m_listCar[carIndex].unlocked && RCharacter.instance.m_listCar[carIndex].score <= 0)
                    {
                        m_objectToBuy.SetActive(false);
                        m_objectLocked.SetActive(true);
                        m_buttonBuy.sprite = m_spriteScore;
                    }
                    else if (!RCharacter.instance.m_listCar[carIndex].unlocked && RCharacter.instance.m_listCar[carIndex].score > 0)
                    {
                        m_buttonBuy.sprite = m_spriteScore;
                        m_objectToScore.SetActive(true);
                        m_objectToBuy.SetActive(false);
                        m_objectLocked.SetActive(false);
                        m_labelScore.UpdateLabel(string.Empty + RCharacter.instance.m_listCar[carIndex].score);
                    }
                    else
                    {
                        m_buttonBuy.sprite = m_spriteUse;
                        m_objectLocked.SetActive(false);
                    }
                    // The new-bike banner is dismissed as soon as any button passes through the
                    // centre.
                    m_objectNewBike.SetActive(false);
                    hasDone = true;
                }
                else
                {
                    shopButton.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                carIndex++;

            }
        }


    }
    void OnEndDragRoutine()
    {
        if (m_eState == DragState.DRAGEND)
        { 
            m_isCenterObject = true; 
        }
    } 
    /// <summary>
    /// Only records the end of the drag; Update makes the actual switch to snapping once the
    /// velocity falls.
    /// </summary>
    public void OnEndDrag(PointerEventData data)
    {

        if (m_eState == DragState.DRAGEND)
            return;
        m_eState = DragState.DRAGEND;
        
    }
    /// <summary>
    /// Repeated drag events return early, so the reset below runs once per drag, on the first event
    /// after an end or an enable.
    /// </summary>
    public void OnDrag(PointerEventData data)
    {
        if (m_eState == DragState.DRAG)
            return;
        m_textUnlockLabel.gameObject.SetActive(false);
        m_objectNewBike.SetActive(false);
        m_isCenterObject = false;
        m_objectScrollRect.GetComponent<ScrollRect>().horizontal = true;
        m_eState = DragState.DRAG;
    }
    /// <summary>
    /// Outside crate mode this never buys; it only explains why the car is locked. Inside crate
    /// mode it buys when the player has enough coins and the car has no score requirement.
    /// </summary>
    void BuyCar(int index)
    {
        RCharacterCar car = RCharacter.instance.m_listCar[index];
        if (!m_isCrate)
        {
            if (car.score <= 0)
            {
                // Shakes the coin label 0.4 to the right, ping-ponging twice over 0.1-second legs;
                // ResetPosition then snaps it to a fixed spot.
                LeanTween.moveLocalX(RCharacter.instance.m_labelStyle.gameObject, RCharacter.instance.m_labelStyle.gameObject.transform.localPosition.x + 0.4f, 0.1f).setEase(LeanTweenType.easeShake).setLoopCount(2).setLoopPingPong().setOnComplete(ResetPosition);
                Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, 0.8f);
                m_textUnlockLabel.gameObject.SetActive(true);
                m_textUnlockLabel.text = "Not Yet Available To Buy";
             }
            else
            {
                m_textUnlockLabel.gameObject.SetActive(true);
                m_textUnlockLabel.text = "Reach " + car.score + " Score To Unlock";
                Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, 0.8f);
            }
            
            return;
        }
        // For example, with 500 coins and a price of 300 on a car with no score requirement, the
        // purchase goes ahead; with 200 coins the else-if branch shows the not-available message.
        int totalCoins = OG.Datastore.db.TotalCoins;
        if (totalCoins >= car.price && car.score <= 0)
        {
            OG.Datastore.db.lastCoinsSpent = car.price;
            OG.Datastore.db.totalCoinsSpent += OG.Datastore.db.lastCoinsSpent;
            car.unlocked = true;
            m_listDefault[index].body.sprite = car.spriteCar;
            // Stores the unlock under the same index as the car list.
            OG.Datastore.db.gameCharUnlocked[index] = true;
            Debug.LogError("Unlock");
            m_listDefault[index].text.text = string.Empty;
            m_listDefault[index].body.material = null;
            m_listDefault[index].wheelback.material = null;
            m_listDefault[index].wheelfront.material = null;
            m_listDefault[index].wheelback.GetComponent<Rotater>().enabled = true;
            m_listDefault[index].wheelfront.GetComponent<Rotater>().enabled = true;
            // Setting this makes a following ChooseCar call RetryButton when the car came from
            // ScrollToCar.
            m_hasBought = true;

            // The crate tilts to -10 and rocks to 10 every 0.07 s while shrinking to 0.6 over 1.5
            // s; Expand runs when the shrink finishes.
            m_objectCrate.transform.localEulerAngles = new Vector3(0, 0, -10);
            LeanTween.rotateZ(m_objectCrate, 10, 0.07f).setLoopPingPong();
            LeanTween.scale(m_objectCrate, new Vector3(0.6f, 0.6f, 0.6f), 1.5f).setOnComplete(Expand).setEase(LeanTweenType.easeInQuad);
            // The coin label is refreshed from TotalCoins after the spend has been recorded.
            RCharacter.instance.m_labelStyle.UpdateLabel(string.Empty + OG.Datastore.db.TotalCoins);
            // BuyRoutine fires at 1.6 s, while Expand's 0.3-second burst is still running.
            LeanTween.delayedCall(1.6f, BuyRoutine);
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, false);
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioCharge, false);
            m_objectPlayButton.SetActive(false);
            OG.Datastore.db.gameResultsCurrentCar++;

        }
        else if (car.score <= 0)
        {
            LeanTween.moveLocalX(RCharacter.instance.m_labelStyle.gameObject, RCharacter.instance.m_labelStyle.gameObject.transform.localPosition.x + 0.4f, 0.1f).setEase(LeanTweenType.easeShake).setLoopCount(2).setLoopPingPong().setOnComplete(ResetPosition);
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, 0.8f);
            m_textUnlockLabel.gameObject.SetActive(true);
            m_textUnlockLabel.text = "Not Yet Available To Buy";
        }
        else
        {

            m_textUnlockLabel.gameObject.SetActive(true);
            m_textUnlockLabel.text = "Reach " + car.score + " Score To Unlock";
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, 0.8f);
        }
    }
    void ResetPosition()
    {
        RCharacter.instance.m_labelStyle.gameObject.transform.localPosition = new Vector3(-0.1f, -0.345f, 0);
    }
    /// <summary>
    /// Grows the crate to 1.5 while fading it to zero alpha over 0.3 s; ExpandRoutine then
    /// deactivates it. The charge sound is stopped here.
    /// </summary>
    void Expand()
    {
        LeanTween.scale(m_objectCrate, new Vector3(1.5f, 1.5f, 1), 0.3f).setOnComplete(ExpandRoutine);
        LeanTween.alpha(m_objectCrate, 0, 0.3f).setEase(LeanTweenType.easeOutQuad);
        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioBox, false);
        Singleton<OAudioMgr>.Instance.Stop(m_audioCharge);
    }
    void ExpandRoutine()
    { 
        m_objectCrate.SetActive(false);
    }
    /// <summary>
    /// Leaves crate mode so Update resumes snapping, shows the unlock banner, and after 0.5 s
    /// brings back the play and back buttons.
    /// </summary>
    void BuyRoutine()
    {
        m_buttonBuy.sprite = m_spriteUse;
        m_objectToBuy.SetActive(false);
        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioBreakBox, false);
        m_labelNewUnlock.text = "Bike Unlocked!";
        LeanTween.cancel(m_objectBuy);
        m_objectNewBikeParticle.SetActive(true);
        m_objectNewBike.SetActive(true);
        m_isCrate = false;
        m_objectScrollShop.SetActive(true);
        LeanTween.delayedCall(0.5f, BuyRoutine2);
    }
    void BuyRoutine2()
    {
        m_objectPlayButton.SetActive(true);
        m_objectBackButton.SetActive(true);
    }
    /// <summary>
    /// An unlocked car is selected and the popup is closed with the normal views restored; a locked
    /// car is passed to BuyCar instead.
    /// </summary>
    void ChooseCar(int index)
    {
        RCharacterCar car = RCharacter.instance.m_listCar[index];
        if (car.unlocked)
        {
            RCharacter.instance.ChooseCar(index);
            ChooseCarRoutine();
            m_objectCamera.transform.localPosition = new Vector3(m_objectCamera.transform.localPosition.x, 0, -10);
            m_objectHome.transform.localPosition = new Vector3(0, 0, 0);
            m_objectResults.transform.localPosition = new Vector3(0, 0, 0);
            m_objectHomeUI.SetActive(true);
            m_objectResultsUI.SetActive(true);
            Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, false);
            m_objectParticle.layer = 0;
            m_objectParticle.transform.localPosition = new Vector3(17.65f, 8.15f, 10);
            // RetryButton is called only when the car was suggested by ScrollToCar and then
            // bought.
            if (m_isSuggested && m_hasBought)
            {
                RCharacter.instance.RetryButton();
            }
        }
        else
            BuyCar(index);
    }
    void ChooseCarRoutine()
    {
        
        Singleton<OGameMgr>.Instance.HidePopup(); 
    }
    void Reset()
    {
    }
	/// <summary>
	/// Uses m_currentIndex, which Update keeps in step with the centred button while the player
	/// drags.
	/// </summary>
	public void PlayButton()
	{  
        ChooseCar(m_currentIndex);
	}
	
	/// <summary>
	/// Besides restoring the views, this re-enables CFollowCamera and clears m_isCrate, so it also
	/// ends an unfinished crate sequence.
	/// </summary>
	public void BackButton()
	{ 
        Singleton<OGameMgr>.Instance.HidePopup(); 
        m_objectCamera.GetComponent<CFollowCamera>().enabled = true;
        m_objectCamera.transform.localPosition = new Vector3(m_objectCamera.transform.localPosition.x, 0, -10);
        m_objectHome.transform.localPosition = new Vector3(0, 0, 0);
        m_objectResults.transform.localPosition = new Vector3(0, 0, 0);
        m_objectHomeUI.SetActive(true);
        m_objectResultsUI.SetActive(true);
        Singleton<OAudioMgr>.Instance.PlaySFX(m_audioUnlock, false);
        m_objectParticle.layer = 0;
        m_objectParticle.transform.localPosition = new Vector3(17.65f, 8.15f, 10);
        m_isCrate = false;
	}

	
	// Handle button down event.
	public override void OnButtonDown(OButton button)
	{
	}
	
	// Handle button up event.
	public override void OnButtonUp(OButton button)
	{
        // Restores the same views as BackButton, but leaves the particle layer, the sound and
        // m_isCrate unchanged.
        if (button.m_buttonId == "btn_back")
        {
            Singleton<OGameMgr>.Instance.HidePopup();
            m_objectCamera.GetComponent<CFollowCamera>().enabled = true;
            m_objectCamera.transform.localPosition = new Vector3(m_objectCamera.transform.localPosition.x, 0, -10);
            m_objectHome.transform.localPosition = new Vector3(0, 0, 0);
            m_objectResults.transform.localPosition = new Vector3(0, 0, 0);
            m_objectHomeUI.SetActive(true);
            m_objectResultsUI.SetActive(true);
        }
        // This is a separate check from the chain below; each btn_shopN calls ChooseCar with index
        // N minus 1, from 0 to 7.
        if (button.m_buttonId == "btn_use")
        {
            ChooseCar(m_currentIndex); 
        }
        if (button.m_buttonId == "btn_shop1")
        {
            ChooseCar(0); 
        }
        else if (button.m_buttonId == "btn_shop2")
        {
            ChooseCar(1);
        }
        else if (button.m_buttonId == "btn_shop3")
        {
            ChooseCar(2);
        }
        else if (button.m_buttonId == "btn_shop4")
        {
            ChooseCar(3);
        } 
        else if (button.m_buttonId == "btn_shop5")
        {
            ChooseCar(4);
        }
        else if (button.m_buttonId == "btn_shop6")
        {
            ChooseCar(5);
        }
        else if (button.m_buttonId == "btn_shop7")
        {
            ChooseCar(6);
        }
        else if (button.m_buttonId == "btn_shop8")
        {
            ChooseCar(7);
        }
	}

    /// <summary>
    /// This integer overload does nothing.
    /// </summary>
    public void OnButtonUp(int index)
    {

    }

    /// <summary>
    /// Escape is handled the same way as BackButton.
    /// </summary>
    public override void OnKeycodeEscape()
    {
        BackButton();
    }
}
