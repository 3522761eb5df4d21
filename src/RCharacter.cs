/*
 * Runs a 2D stunt-car game from one component. The fields hold the scene objects, sounds, tuning
 * values and per-run counters. A state machine in m_eState moves through these states: Awake sets
 * IDLE, Reset sets SPLASH, StartGame sets START, a button press calls Accelerate (ACCELERATE), a
 * button release calls Idle (IDLE), and a crash calls Die (DYING), which later leads to DieRoutine
 * (DIE). Each frame, Update spins the rear wheel while it touches the ground, or spins the body
 * while airborne, and counts half-turns as flips. Score then turns those flips into combo currency
 * through AddCurrency. Stored values under OG.Datastore.db are read by Reset and written back by
 * scoring, death, car choice and sound toggles.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RCharacter : MonoBehaviour
{
	
	/// <summary>
	/// Assigned in Awake; BuyCar reaches the car list through this reference, and if several copies
	/// exist the last one to wake wins.
	/// </summary>
	public static RCharacter instance;


	public GameObject m_rootCharacter;
	public GameObject m_rootSplash;
	public GameObject m_rootHome;
	public GameObject m_rootResults;
	public GameObject m_rootAbout;
	/// <summary>
	/// Index 0 is always marked unlocked in Start; every other index reads gameCharUnlocked[i], so
	/// list order must match that stored array.
	/// </summary>
	public List<RCharacterCar> m_listCar;
	public List<Parallaxer> m_listParallax;
	public OLabel m_labelScore;
	public OLabel m_labelScore2;
	public OLabel m_labelBestScore;
	public OLabel m_labelStyle;

	public OLabel m_labelResultsStyleBest;
	public OLabel m_labelResultsStyle;

	public AudioClip m_audioScore;
	public AudioClip m_audioScoreUp;
	public AudioClip m_audioAccelerate;
	public AudioClip m_audioDie;
	public AudioClip m_audioButton;
	public AudioClip m_audioScore2;
	public AudioClip m_audioNextLevel;

	public Rigidbody2D m_rigidbodyWheel;
	public Rigidbody2D m_rigidbodyWheelFront;
	public WheelCollider m_wheelBack;
	public WheelCollider m_wheelFront;
	public List<Color> m_listColor;
	public Camera m_cameraMain;

	/// <summary>
	/// Read as a contact count: any value above zero makes Update drive the rear wheel, while zero
	/// switches to air control.
	/// </summary>
	public int m_isGrounded;

	public OLabel m_labelPerfect;

	public OLabel m_labelStartBest;
	public OLabel m_labelStartStyleBest;

	public WheelJoint2D m_wheeljointBack;
	public WheelJoint2D m_wheeljointFront;

	public GameObject m_objectRootFront;
	public GameObject m_objectRootBack;
	public GameObject m_objectFlag;
	public GameObject m_objectTutorial;
	public GameObject m_objectPause;

	public GameObject m_objectPerfectStar;
	public GameObject m_objectTip;

	public GameObject m_objectTutorialPopup;
	public GameObject m_objectAnimatedTutorialPopup;
	public GameObject m_objectSimulatedTutorialPopup;

	public GameObject m_objectGameButton;
	public GameObject m_objectNewUnlock;
	public GameObject m_objectAura;

	public List<Sprite> m_listBackgrounds; 
	public List<Sprite> m_listGradients; 

	public SpriteRenderer m_rendererBG; 
	public FJGradualColorChanger m_objectBG; 
	public List<Color> m_listBackgroundColors; 

	public OSpriteToggleButton m_toggleSFX;
	public OSpriteToggleButton m_toggleSFXResults;
	public GameObject m_rootPause;
	public GameObject m_rootOnScreenButtons;

	/// <summary>
	/// Starts INACTIVE, becomes IDLE in Awake and SPLASH at the end of Reset, which Start calls.
	/// </summary>
	public RGAME_STATE m_eState = RGAME_STATE.INACTIVE; 

	public RSplash m_scriptSplash;

	public int m_currentScore = 0; 
	public int m_currentCoins;
	public bool m_isNewHighscore;

	public SpriteRenderer m_rendererAcc;
	public SpriteRenderer m_rendererBrake;
	public SpriteRenderer m_rendererCar;


	public AudioClip m_audioShow;
	public AudioClip m_audioOceans;
	public ParticleSystem m_particleWheel;

	public Color m_colorCurrency;
	public Color m_colorScore;
	public Color m_colorCurrencyLight;
	public Color m_colorScoreLight;

	/// <summary>
	/// Counts Score calls separately from m_currentScore and is cleared in Reset; every fifth call
	/// (5, 10, 15…) spawns another level chunk.
	/// </summary>
	private int m_currentIndex;


	/// <summary>
	/// Display total for the currency label: Reset seeds it from TotalCoins, and each AddCurrency
	/// adds the current combo award.
	/// </summary>
	public int m_currencyCurrency = 0;
	/// <summary>
	/// Current combo award. It grows by each landing's flip count and is cleared when a point is
	/// scored with no flips; for example, landing 1 flip then 2 flips gives awards of 1 and then 3.
	/// </summary>
	private int m_currencyFlip = 0;

	public int m_numberTries = 0;
	public int m_numberTipTries = 0;

	/// <summary>
	/// Reset sets this true; while it is true, OnButtonDown swaps the frozen physics values for
	/// drivable ones on the first press.
	/// </summary>
	private bool m_willDragZero;

	public RCharacterCar m_currentCarToBuy;
	public int m_currentCarToBuyIndex;


	/// <summary>
	/// -1 means nothing was unlocked this run; Die leaves it at the highest car index unlocked by
	/// the new score.
	/// </summary>
	public int hasUnlocked = -1;

	/// <summary>
	/// Latch so one pass through the upside-down band counts a single flip, not one per frame.
	/// </summary>
	bool m_hasFlip = false;
	public int m_flipCount = 0;


	private float CAMERA_SIZE_DEFAULT = 10.36f;
	private float CAMERA_SIZE_FLY = 11.36f;

	public int m_currentBGIndex;
	public int m_currentCar = 0;

	/// <summary>
	/// Set in Reset as car speed times the tuner "torque"; Update multiplies it by
	/// m_currentDirection for the wheel's angular velocity.
	/// </summary>
	float m_currentSpeed;

	public int m_previousCurrency;
	public int m_currentCarPrice;

	public STunerPopup m_scriptTunerPopup;


	public GameObject m_rootScore;

	/// <summary>
	/// Engine pitch offset kept between 0 and 0.8 in ACCELERATE, added to a base of 1.
	/// </summary>
	float m_currentPitch;


	/// <summary>
	/// Air spin rate set by the left/right buttons (-450 or 600), scaled by the tuner "rotation" in
	/// Update.
	/// </summary>
	public float m_currentRotation;
	/// <summary>
	/// Wheel drive factor: 1 for right, -0.3 for left, so left spins the wheel backwards at 30%
	/// speed.
	/// </summary>
	float m_currentDirection;

	public bool m_isTutorial = false;
	public int m_currentRetry = 0;


	public List<SpriteRenderer> m_bgobjectsMountains;
	public List<SpriteRenderer> m_bgobjectsMountains2;
	public List<SpriteRenderer> m_bgobjectsSun;
	public List<SpriteRenderer> m_bgobjectsOcean;

	public List<RBackgroundColorData> m_dataBGColor;

	/// <summary>
	/// Cycles 0, 1, 2 in BackgroundChange, so m_dataBGColor needs at least three entries.
	/// </summary>
	int m_backgroundDataIndex = 1;



	public RShopPopup m_scriptShop;



	public SpriteRenderer m_rendererForeground1;
	public SpriteRenderer m_rendererForeground2;
	public SpriteRenderer m_rendererBackground1;
	public SpriteRenderer m_rendererBackground2;

	public SpriteRenderer m_rendererCloud1;
	public SpriteRenderer m_rendererCloud2;
	public SpriteRenderer m_rendererCloud3;
	public SpriteRenderer m_rendererCloud4;

	public SpriteRenderer m_rendererHighCloud1;
	public SpriteRenderer m_rendererHighCloud2;

	public SpriteRenderer m_rendererLand1;
	public SpriteRenderer m_rendererLand2;

	public SpriteRenderer m_rendererVignette;

	public Image m_imageSFX;
	public Sprite m_spriteSFXON;
	public Sprite m_spriteSFXOFF;
	public bool m_isSFXToggled;


	/// <summary>
	/// Base time scale; every resume multiplies it by the tuner "playspeed" rather than restoring a
	/// saved value.
	/// </summary>
	float m_defaultTimescale = 1.45f;
	public GameObject m_objectSun;


	/// <summary>
	/// Chooses the light or normal label colors in AddCurrency and Die so text stays readable on
	/// dark palettes.
	/// </summary>
	bool m_isBackgroundDark;


	/// <summary>
	/// Cleared in Reset and increased only by the combo branch of AddCurrency, not by the fixed
	/// award of 5.
	/// </summary>
	int m_totalCoinsEarnedPerLevel;




	/// <summary>
	/// Flips the sound flag, applies it to all audio, swaps the icon and stores it in soundEnabled,
	/// which Reset reads back on the next run.
	/// </summary>
	public void SFXButton(){
		m_isSFXToggled = !m_isSFXToggled;

		OAudioMgr.Instance.SetEnabledAll(m_isSFXToggled);

		if(m_isSFXToggled){
			m_imageSFX.sprite = m_spriteSFXON;
		}
		else{
			m_imageSFX.sprite = m_spriteSFXOFF;
		}

		OG.Datastore.db.soundEnabled = m_isSFXToggled;
	}

	/// <summary>
	/// Sets the shared instance and blank score labels before any Start runs; the state stays IDLE
	/// until Start's Reset moves it to SPLASH.
	/// </summary>
	void Awake(){

		instance = this;


		m_labelScore.UpdateLabel("0");
		m_labelScore2.UpdateLabel("0");


		m_isTutorial = false;
		m_currentRetry = 0;
		m_eState = RGAME_STATE.IDLE;



	}


	/// <summary>
	/// Picks a palette and applies it to every background layer. A car with its own color uses its
	/// backgroundData; otherwise the palette is m_dataBGColor[m_backgroundDataIndex]. Both paths
	/// advance the index so the cycle stays in step. Example: index 1 uses entry 1 and becomes 2,
	/// the next call uses entry 2 and wraps to 0.
	/// </summary>
	public void BackgroundChange(){

		RBackgroundColorData whatToSet = null;

		RCharacterCar carNow = m_listCar[m_currentCar];
		if(carNow.hasColor){
			whatToSet = carNow.m_backgroundData;
			m_backgroundDataIndex++;

			if(m_backgroundDataIndex >= 3){
				m_backgroundDataIndex = 0;
			}
		}
		else{
			whatToSet = m_dataBGColor[m_backgroundDataIndex];
			m_backgroundDataIndex++;

			if(m_backgroundDataIndex >= 3){
				m_backgroundDataIndex = 0;
			}
		}







		// Each background group gets one color from the chosen palette; the camera background,
		// sprites, land and vignette follow.
		foreach(SpriteRenderer obj in m_bgobjectsMountains){
			obj.color = whatToSet.m_colorMountain;
		}

		foreach(SpriteRenderer obj in m_bgobjectsMountains2){
			obj.color = whatToSet.m_colorMountainBack;
		}

		foreach(SpriteRenderer obj in m_bgobjectsSun){
			obj.color = whatToSet.m_colorSun;
		}

		foreach(SpriteRenderer obj in m_bgobjectsOcean){
			obj.color = whatToSet.m_colorOcean;
		}

		m_cameraMain.backgroundColor = whatToSet.m_colorBG;

		m_rendererForeground1.sprite = whatToSet.spriteForegroundObject;
		m_rendererForeground2.sprite = whatToSet.spriteForegroundObject;

		m_rendererBackground1.sprite = whatToSet.spriteBackgroundObject;
		m_rendererBackground2.sprite = whatToSet.spriteBackgroundObject;

		m_rendererCloud1.sprite = whatToSet.spriteCloudObjectLow;
		m_rendererCloud2.sprite = whatToSet.spriteCloudObjectLow;
		m_rendererCloud3.sprite = whatToSet.spriteCloudObjectLow;
		m_rendererCloud4.sprite = whatToSet.spriteCloudObjectLow;

		m_rendererHighCloud1.sprite = whatToSet.spriteCloudObjectHigh;
		m_rendererHighCloud2.sprite = whatToSet.spriteCloudObjectHigh;

		m_rendererLand1.color = whatToSet.m_colorLand;
		m_rendererLand2.color = whatToSet.m_colorLand;

		m_rendererVignette.color = whatToSet.m_colorVignette;



		// Stored for later label coloring; the sun position also comes from the palette.
		m_isBackgroundDark = whatToSet.isDark;
		m_objectSun.transform.localPosition = whatToSet.m_positionSun;

	}


	// Use this for initialization
	void Start () {

		m_rootSplash.SetActive(true);


		// The tuner has to start first because Reset below reads its "playspeed" and "torque"
		// values.
		m_scriptTunerPopup.StartTuner();


		m_objectGameButton.SetActive(false);

		// Copies unlock flags from storage for every car after the first, which is forced unlocked
		// so a drivable car always exists.
		int i = 0;
		foreach(RCharacterCar car in m_listCar){
			if(i > 0){
				car.unlocked = OG.Datastore.db.gameCharUnlocked[i];
			}
			else{

				car.unlocked = true;
			}
			i++;
		}


		m_currentBGIndex = 1;


		// A full Reset at startup places the car, loads stored values and leaves the state at
		// SPLASH.
		Reset();
	}


	void HomeScene_OnShow()
	{


		m_rootHome.SetActive(true);
		// Shows the home root, notifies the engine bridge and hides the driving buttons, which
		// StartGame turns back on.
		OG.EngineDmz.HomeScene_OnShow();

		m_rootOnScreenButtons.SetActive(false);
	}


	void HomeScene_OnHide()
	{
		m_rootHome.SetActive(false);
	}

	/// <summary>
	/// Enters START with driving UI visible. Accelerate accepts START, so the first press begins
	/// driving, while Die ignores START until then.
	/// </summary>
	void StartGame(){
		OG.EngineDmz.GameScene_GameStart();


		m_objectTip.SetActive(false);
		m_objectTutorial.SetActive(true);
		m_objectGameButton.SetActive(true);
		m_objectPause.SetActive(true);
		m_labelScore.gameObject.SetActive(true);

		m_rootOnScreenButtons.SetActive(true);


		m_eState = RGAME_STATE.START;


		m_rootSplash.SetActive(false);
		m_rootScore.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{

	
		//Driving the character

		switch (m_eState) {
		// Driving while a button is held.
		case RGAME_STATE.ACCELERATE:
			float pitch = 1f;


				// Grounded: power the rear wheel. During the simulated tutorial, grounded frames
				// advance odd phases (1→2, 3→4, 5→6) and return at once, skipping wheel drive and
				// pitch for that frame.
				if(m_isGrounded > 0){
				if(m_isTutorial){
					SimulatedTutorialAnimator tut = m_objectSimulatedTutorialPopup.GetComponent<SimulatedTutorialAnimator>();

					if(tut.tutorialPhase == 1){
						tut.tutorialPhase++;
						tut.PlayTutorial();
						return;
					}
					else if(tut.tutorialPhase == 3){
						tut.tutorialPhase++;
						tut.PlayTutorial();
						return;
					}
					else if(tut.tutorialPhase == 5){
						tut.tutorialPhase++;
						tut.PlayTutorial();
						return;
					}
				}



					// With speed 1000, right gives +1000 and left gives -300 angular velocity on
					// the rear wheel; wheel particles show only while driving on the ground.
					m_rigidbodyWheel.GetComponent<Rigidbody2D>().angularVelocity = (m_currentSpeed*m_currentDirection);
					m_particleWheel.enableEmission = true;
				}
				else{
				// Airborne tutorial frames advance even phases (0→1, 2→3, 4→5), so phases
				// alternate air, ground, air, ground as the player jumps.
				if(m_isTutorial){
					SimulatedTutorialAnimator tut = m_objectSimulatedTutorialPopup.GetComponent<SimulatedTutorialAnimator>();

					if(tut.tutorialPhase == 0){
						tut.tutorialPhase++;
						tut.PlayTutorial();
					}
					else if(tut.tutorialPhase == 2){
						tut.tutorialPhase++;
						tut.PlayTutorial();
					}
					else if(tut.tutorialPhase == 4){
						tut.tutorialPhase++;
						tut.PlayTutorial();
					}
				}
					m_particleWheel.enableEmission = false;

					

				// In the air the whole body spins at the button's rate times the tuner value, and
				// zero angular drag keeps that spin from decaying.
				GetComponent<Rigidbody2D>().angularVelocity = m_currentRotation*m_scriptTunerPopup.GetFloat("rotation");
					GetComponent<Rigidbody2D>().angularDrag = 0.0f;

					// A z angle between 150 and 200 degrees counts as upside down. For example,
					// 170 adds one flip and sets the latch; leaving the band (such as at 210)
					// clears it for the next rotation.
					if(transform.localEulerAngles.z > 150 && transform.localEulerAngles.z < 200){

						if(!m_hasFlip){
							m_hasFlip = true;
							m_flipCount++;
						}

					}else{
						if(m_hasFlip){
							m_hasFlip = false;
						}
					}
				}


		//SoundEffectPitch
				if(m_currentPitch <= Mathf.Abs(m_rigidbodyWheel.GetComponent<Rigidbody2D>().angularVelocity)/5000f){
					// Pitch rises by deltaTime per frame until it passes the target of wheel speed
					// divided by 5000, for example 0.5 at 2500. It never falls in this state and
					// is capped at 0.8.
					m_currentPitch+=Time.deltaTime;

					if(m_currentPitch >= 0.8f)
					{
						m_currentPitch = 0.8f;
					}
				}
				pitch = 1f + m_currentPitch;
				if(pitch <= 1f){
					pitch = 1f;
				}

				// Channel 0 carries the engine loop started in Reset, so the pitch tracks wheel
				// speed.
				Singleton<OAudioMgr>.Instance.SetSFXPitch(0, pitch);
		break;

		case RGAME_STATE.IDLE:

		// Released: angular drag lets the rear wheel coast down instead of spinning freely.
		m_rigidbodyWheel.angularDrag = 2f;

		// Pitch follows wheel speed directly here, so the next ACCELERATE ramp starts from the
		// current speed rather than from zero.
		m_currentPitch = Mathf.Abs(m_rigidbodyWheel.GetComponent<Rigidbody2D>().angularVelocity)/5000f;

		if(m_currentPitch >= 0.8f)
		{
			m_currentPitch = 0.8f;
		}
			// Flip detection continues on the ground so the latch clears once the car is upright
			// again.
			if(m_isGrounded > 0){
			m_particleWheel.enableEmission = false;


				if(transform.localEulerAngles.z > 150 && transform.localEulerAngles.z < 200){
					
					if(!m_hasFlip){
						m_hasFlip = true;
						m_flipCount++;
					}

				}else{
					if(m_hasFlip){
						m_hasFlip = false;
					}
				}
			}
			else{
				m_particleWheel.enableEmission = false;
				// Airborne with no input, the body turns at a fixed -25, a slow clockwise tilt.
				GetComponent<Rigidbody2D>().angularVelocity = -25f;
			}


			//SoundEffectPitch

			pitch = 1f + Mathf.Abs(m_rigidbodyWheel.GetComponent<Rigidbody2D>().angularVelocity)/4500f;
			// The idle pitch uses 4500 and no cap: a wheel at 2250 gives 1.5, and the floor of 1
			// covers a stopped wheel.
			if(pitch <= 1f){
				pitch = 1f;
			}
			Singleton<OAudioMgr>.Instance.SetSFXPitch(0, pitch);


		break;
		}

	}

	/// <summary>
	/// Pays out a combo. A value of 99 or more sets a fixed award of 5. Smaller values are flip
	/// counts that grow the combo: with a combo of 1 and 2 new flips it becomes 3, so 3 is added to
	/// the display total, the level total and m_currentCoins.
	/// </summary>
	public void AddCurrency(int value){

		if(value >= 99){
			m_currencyFlip*=2;

			m_currencyFlip = 5;
			m_currencyCurrency+=m_currencyFlip;
			m_labelStyle.UpdateLabel(""+m_currencyCurrency);
			m_labelPerfect.UpdateLabel("+"+m_currencyFlip);
		}
		else{		
			m_currencyFlip+=value;
			m_currencyCurrency+=m_currencyFlip;
			m_totalCoinsEarnedPerLevel+=m_currencyFlip;
			m_labelPerfect.gameObject.SetActive(true);

			// "flip +1" shows for a single award; anything above 1 reads as a combo.
			string comboText = "flip ";

			if(m_currencyFlip > 1){
				comboText = "COMBO ";	
			}

			m_labelPerfect.UpdateLabel(comboText+"+"+m_currencyFlip);
			m_labelStyle.UpdateLabel(""+m_currencyCurrency);


			// The scale is reset and old tweens are cancelled first, so back-to-back awards
			// restart the pulse from 0.14 instead of stacking.
			m_labelStyle.transform.localScale = new Vector3(0.14f, 0.14f, 0.14f);
			LeanTween.cancel(m_labelStyle.gameObject);

			LeanTween.scale(m_labelStyle.gameObject, new Vector3(0.16f, 0.16f, 0.16f), 0.1f).setLoopPingPong().setLoopCount(2);
		}

		// Both branches add the award to the run's coin count.
		m_currentCoins+=m_currencyFlip;

		m_objectPerfectStar.gameObject.SetActive(true);

		m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(0f,1f,0f);
		m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);

		m_labelPerfect.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);


		LeanTween.scale(m_labelPerfect.gameObject, new Vector3(0.165f, 0.165f, 0.165f), 0.3f).setEase(LeanTweenType.easeInQuad);

		// When the car is high (y + 4 is 12 or more), the label slides sideways instead of upward.
		if(transform.position.y+4f < 12){
			LeanTween.moveLocal(m_labelPerfect.gameObject, transform.position + new Vector3(1f,4f,0f), 0.2f);
		}
		else{
			LeanTween.moveLocal(m_labelPerfect.gameObject, transform.position + new Vector3(4f,0f,0f), 0.2f);
		}

		m_objectPerfectStar.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
		LeanTween.alpha(m_objectPerfectStar.gameObject, 0f, 1.3f);
		LeanTween.alpha(m_labelPerfect.gameObject, 0f, 1.5f);

		// The sound pitch rises with the combo: a combo of 4 plays at 1.2.
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioScore2, 1f+m_currencyFlip/20f);

		m_objectAura.transform.localScale = new Vector3(1f,1f,1f);
		m_objectAura.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);

		// The aura grows to 4× over 0.3 s while fading, then CurrencyRoutine continues the fade.
		LeanTween.scale(m_objectAura.gameObject, new Vector3(4f,4f,4f), 0.3f).setOnComplete(CurrencyRoutine).setEase(LeanTweenType.easeInQuad);
		LeanTween.alpha(m_objectAura.gameObject, 0f, 0.3f).setEase(LeanTweenType.easeInCubic);

		if(m_isBackgroundDark){
			m_labelPerfect.GetComponent<TextMesh>().color = m_colorCurrencyLight;
		}
		else{
			m_labelPerfect.GetComponent<TextMesh>().color = m_colorCurrency;
		}

		// Clearing the flip state means the next landing counts only new flips.
		m_hasFlip = false;
		m_flipCount = 0;
	}

	/// <summary>
	/// Completion callback of the aura scale tween in AddCurrency.
	/// </summary>
	void CurrencyRoutine(){
		LeanTween.alpha(m_objectAura.gameObject, 0f, 2f);
	}

	/// <summary>
	/// Adds one point unless the car is dying or dead; every fifth point from 5 spawns another
	/// level chunk.
	/// </summary>
	public void ScoreNormal(){
		if(m_eState == RGAME_STATE.DYING)
			return;

		if(m_eState == RGAME_STATE.DIE)
			return;


		m_currentScore++;
		m_labelScore.UpdateLabel(""+m_currentScore);
		m_labelScore2.UpdateLabel(""+m_currentScore);
		if(m_currentScore > 4 && m_currentScore%5 == 0) {
			RLevelManager.instance.InstantiateLevel(5);
		}

		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioScore,false);

		m_labelPerfect.gameObject.SetActive(true);
		m_labelPerfect.UpdateLabel("+1");
		m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(-2f,3f,0f);
		m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);

		LeanTween.alpha(m_labelPerfect.gameObject, 0f, 1f);
	}

	/// <summary>
	/// Adds a point and pays out any flips made since the last point; the death states are ignored
	/// so a crash cannot still score.
	/// </summary>
	public void Score(int score = 1){

		if(m_eState == RGAME_STATE.DYING)
			return;

		if(m_eState == RGAME_STATE.DIE)
			return;

		score = 1;
		m_currentScore+=score;
		m_labelScore.UpdateLabel(""+m_currentScore);
		m_labelScore2.UpdateLabel(""+m_currentScore);

		// The flag and sound fire when the score ties the stored best; the next point beats it.
		if(m_currentScore == OG.Datastore.db.highscore)
		{
				m_objectFlag.SetActive(true);
			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioScoreUp, false);
		}

		m_currentIndex+=1;

		if(m_currentIndex > 4 && m_currentIndex%5 == 0) {
			RLevelManager.instance.InstantiateLevel(5);
		}

		if(m_currentScore > 3 && m_currentScore%5 == 0) {
			int index = m_currentScore/5;
			if(index >= m_listColor.Count - 1)
			{
				index = m_listColor.Count - 1;
			}
		}

		// Flips since the last point go to AddCurrency as a flip count. When the score ties the
		// best, "new best!" then overwrites the combo label text and the star is hidden.
		if(m_flipCount > 0){

			if(m_currentScore == OG.Datastore.db.highscore)
			{
				AddCurrency(m_flipCount);


				m_labelPerfect.gameObject.SetActive(true);
				int messageIndex = UnityEngine.Random.Range(0,3);
					m_labelPerfect.UpdateLabel("new best!");

				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScore;

				m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(-1f,3f,0f);
				m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);

				m_objectPerfectStar.gameObject.SetActive(false);
			}
			else{
				AddCurrency(m_flipCount);
			}

		}
		else{

			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioScore,false);
			m_labelPerfect.gameObject.SetActive(true);
			if(score > 1)
			{
				m_labelPerfect.UpdateLabel("risky +"+score);
				Singleton<OAudioMgr>.Instance.PlaySFX(m_audioScore,1.4f);
			}
			else
			{
				m_labelPerfect.UpdateLabel("+"+score);
			}

			m_labelPerfect.UpdateLabel("");

			// A point with no flips ends the combo streak.
			m_currencyFlip = 0;
			m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);

			LeanTween.alpha(m_labelPerfect.gameObject, 0f, 1f);

			if(m_currentScore == OG.Datastore.db.highscore)
			{
				m_labelPerfect.gameObject.SetActive(true);
				m_labelPerfect.UpdateLabel("new best!");

				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScore;

				m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(-1f,3f,0f);
				m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);

				m_objectPerfectStar.gameObject.SetActive(false);
			}
		}
	}

	

	/// <summary>
	/// Starts driving from any state except air, an existing acceleration or the death states; it
	/// hides the tutorial hint and shows the score.
	/// </summary>
	public void Accelerate(){
		if(m_eState == RGAME_STATE.ONAIR)
			return;

		if(m_eState == RGAME_STATE.ACCELERATE){
			return;
		}

		if(m_eState == RGAME_STATE.DIE)
			return;

		if(m_eState == RGAME_STATE.DYING)
			return;

		m_objectTutorial.SetActive(false);
		m_objectTip.SetActive(false);
		m_rootScore.SetActive(true);
		m_eState = RGAME_STATE.ACCELERATE;
	}

	/// <summary>
	/// Returns to coasting unless the car is already idle or dead.
	/// </summary>
	public void Idle(){

		if(m_eState == RGAME_STATE.IDLE){
			return;
		}

		if(m_eState == RGAME_STATE.DIE)
			return;
		
		if(m_eState == RGAME_STATE.DYING)
			return;

		m_eState = RGAME_STATE.IDLE;
	}

	/// <summary>
	/// Stops the linear motion of both wheels while leaving their spin as it is.
	/// </summary>
	public void Land(){
		m_rigidbodyWheel.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		m_rigidbodyWheelFront.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
	}
		
	/// <summary>
	/// Crash handling that runs once per run. Guards skip it before driving has begun and after
	/// death has started. It records bests, unlocks cars, scatters the car and schedules the
	/// results screen.
	/// </summary>
	public void Die(bool hasDelay = true){

		if(m_eState == RGAME_STATE.INACTIVE)
			return;

		if(m_eState == RGAME_STATE.HOME)
			return;

		if(m_eState == RGAME_STATE.START)
			return;

		if(m_eState == RGAME_STATE.DIE)
			return;
		
		if(m_eState == RGAME_STATE.DYING)
			return;

		if(m_currentScore > OG.Datastore.db.highscore)
		{
			m_isNewHighscore = true;

			OG.Datastore.db.gameBestScore = m_currentScore;
			m_labelBestScore.UpdateLabel(""+m_currentScore);

			int i = 0;
			// Cars with a score threshold above zero are unlocked by score. With thresholds 0, 10
			// and 25 and a score of 27, indices 1 and 2 unlock and hasUnlocked ends at 2.
			foreach(RCharacterCar car in m_listCar){
				if(car.score > 0){
					
					if(m_currentScore >= car.score){
						OG.Datastore.db.gameCharUnlocked[i] = true;
						car.unlocked = true;
						hasUnlocked = i;
						OG.EngineDmz.OGAnalytics_Result_AfterRewardedCharacter("Car "+car.name);
					}
				}
				i++;
			}



			m_labelPerfect.gameObject.SetActive(true);
				m_labelPerfect.UpdateLabel("new best!");

			if(m_isBackgroundDark){
				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScoreLight;
			}
			else{
				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScore;
			}

			m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(-1f,3f,0f);
			m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
		}
		else{
			m_labelPerfect.gameObject.SetActive(true);

			int messageIndex = UnityEngine.Random.Range(0,3);
			if(messageIndex == 0)
			{
				m_labelPerfect.UpdateLabel("woops!");
			}
			else if(messageIndex == 1)
			{
				m_labelPerfect.UpdateLabel("oh no!");
			}
			else if(messageIndex == 2)
			{
				m_labelPerfect.UpdateLabel("oh dear!");
			}
			else
			{
				m_labelPerfect.UpdateLabel("awww!");
			}

			if(m_isBackgroundDark){
				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScoreLight;
			}
			else{
				m_labelPerfect.GetComponent<TextMesh>().color = m_colorScore;
			}
			m_labelPerfect.gameObject.transform.position = transform.position + new Vector3(-1f,3f,0f);
			m_labelPerfect.gameObject.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
		}

		// The combo value held at the crash is shown and becomes the stored style best when it
		// beats it.
		m_labelResultsStyle.UpdateLabel(""+m_currencyFlip);
		if(m_currencyFlip > OG.Datastore.db.gameStyleBestScore){
			OG.Datastore.db.gameStyleBestScore = m_currencyFlip;
		}

		m_labelResultsStyleBest.UpdateLabel("best "+OG.Datastore.db.gameStyleBestScore);

		m_currentRetry++;

		// Detaching the wheel joints lets the wheels fly off; random forces of up to ±45000 per
		// axis then scatter the wheels and body.
		m_wheeljointBack.connectedBody = null;
		m_wheeljointFront.connectedBody = null;

		float force = 45000f;

		m_rigidbodyWheel.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)));
		m_rigidbodyWheelFront.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)));
		GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-force, force), UnityEngine.Random.Range(-force, force)));

		// The camera stops following so the wreck can leave the view; Reset turns following back
		// on.
		m_cameraMain.GetComponent<CFollowCamera>().enabled = false;

		m_objectGameButton.SetActive(false);
		m_objectPause.SetActive(false);

		m_numberTipTries++;


		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioDie,false);
		Singleton<OCameraMgr>.Instance.CameraShake(0.001f, 0.001f, m_cameraMain);

		m_particleWheel.enableEmission = true;

		LeanTween.cancel(m_objectPerfectStar);
		m_objectPerfectStar.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0f);
		LeanTween.alpha(m_labelPerfect.gameObject, 0f, 1f);

		// The body collider is on only from the crash until Reset disables it again.
		GetComponent<Collider2D>().enabled = true;

		Singleton<OAudioMgr>.Instance.Stop(m_audioAccelerate);


		// DYING blocks further scoring and input; the results appear after 1.8 s, or 1 s when no
		// delay is requested.
		m_eState = RGAME_STATE.DYING;
		if(hasDelay){
			LeanTween.delayedCall(1.8f,DieRoutine);
		}
		else{
			LeanTween.delayedCall(1f,DieRoutine);
		}

	}
	/// <summary>
	/// Shows results only if the state is still DYING, so a Retry or Home during the delay (which
	/// sets SPLASH) cancels it.
	/// </summary>
	void DieRoutine(){

		if(m_eState == RGAME_STATE.DIE)
			return;
		
		if(m_eState != RGAME_STATE.DYING)
			return;

		m_rootResults.SetActive(true);
		m_labelScore2.gameObject.SetActive(true);
		m_labelScore.gameObject.SetActive(false);

		m_rootOnScreenButtons.SetActive(false);

		m_eState = RGAME_STATE.DIE;
	}

	/// <summary>
	/// Rebuilds a fresh run: time scale, counters, labels, pools, car and wheels, sound, parallax
	/// and background. It ends in SPLASH, and the engine loop and the ocean sound start as looping
	/// background music.
	/// </summary>
	public void Reset(){

		m_currentPitch = 0;

		Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed");


		m_currentBGIndex = 1;
		m_currentDirection = 1f;

		hasUnlocked = -1;

		m_flipCount = 0;

		// The best flag shows from the start when no best score exists yet.
		if(OG.Datastore.db.highscore <= 0){
			m_objectFlag.SetActive(true);
		}
		else{
			m_objectFlag.SetActive(false);
		}
		
		m_objectAura.gameObject.transform.localScale = Vector3.zero;

		// Back to the spawn point and upright, with no motion.
		transform.position = m_rootCharacter.transform.position;
		transform.eulerAngles = new Vector3(0f,0f,0f);

		GetComponent<Rigidbody2D>().angularVelocity = 0;

		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Collider2D>().enabled = false;

		m_labelPerfect.gameObject.SetActive(false);

		m_hasFlip = false;


		m_labelScore.UpdateLabel("0");
		m_labelScore2.UpdateLabel("0");

		m_currentScore = 0;
		m_currentCoins = 0;

		m_currentIndex = 0;
		m_currencyFlip = 0;
		m_currencyCurrency = OG.Datastore.db.TotalCoins;



		m_currentRotation = 0f;

		m_labelStyle.UpdateLabel(""+m_currencyCurrency);
		m_labelBestScore.UpdateLabel(""+OG.Datastore.db.highscore);


		m_cameraMain.GetComponent<CFollowCamera>().enabled = true;

		// Object pools and level chunks are cleared so the next run spawns from scratch.
		Singleton<OObjectMgr>.Instance.ResetAll();
		RLevelManager.instance.Reset();

		// The body is frozen with huge mass, drag and no gravity until the first button press. The
		// drag is set back to 0 further down, so the body leaves Reset with mass 999999 and
		// gravity 0.
		m_willDragZero = true;

		GetComponent<Rigidbody2D>().mass = 999999f;
		GetComponent<Rigidbody2D>().drag = 100000000;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
		m_labelScore.gameObject.SetActive(false);


		m_particleWheel.enableEmission = false;

		m_rootResults.SetActive(false);
		m_labelScore2.gameObject.SetActive(false);



		m_objectTutorial.SetActive(false);
		m_objectTip.SetActive(false);
		m_objectPause.SetActive(true);

		m_previousCurrency = OG.Datastore.db.TotalCoins;
		// The last chosen car is restored. ChooseCar also calls BackgroundChange, as does the end
		// of Reset, so the palette index moves twice per Reset: from 1, ChooseCar uses palette 1
		// and the later call uses palette 2.
		m_currentCar = OG.Datastore.db.lastCharacterIdSelected;

		ChooseCar(m_currentCar);

		OG.EngineDmz.SettingScene_OnClose();
		m_rootAbout.SetActive(false);

		m_isSFXToggled = OG.Datastore.db.soundEnabled;
		OAudioMgr.Instance.SetEnabledAll(m_isSFXToggled);
		if(m_isSFXToggled){
			m_imageSFX.sprite = m_spriteSFXON;
		}
		else{
			m_imageSFX.sprite = m_spriteSFXOFF;
		}


		// Wheel bodies, anchors and speed are taken from the first car in the list, while
		// ChooseCar sets the car sprite.
		RCharacterCar car = m_listCar[0];

		car.wheelback.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		car.wheelfront.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

		car.wheelback.GetComponent<Rigidbody2D>().angularVelocity = 0;
		car.wheelfront.GetComponent<Rigidbody2D>().angularVelocity = 0;

		car.wheelback.GetComponent<Rigidbody2D>().drag = 0;
		car.wheelfront.GetComponent<Rigidbody2D>().drag = 0;

		GetComponent<Rigidbody2D>().drag = 0;

		// Reattaches the wheels that Die detached, using that car's anchors and start positions.
		m_wheeljointBack.connectedBody = car.wheelback;
		m_wheeljointFront.connectedBody = car.wheelfront;

		m_wheeljointBack.anchor = car.backAnchor;
		m_wheeljointFront.anchor = car.frontAnchor;

		// The rear-wheel field is repointed to the car's back wheel; the front field keeps its
		// object and is only moved.
		m_rigidbodyWheel = car.wheelback;

		m_rigidbodyWheelFront.gameObject.transform.position = car.rootWheelFrontPosition.transform.position;
		m_rigidbodyWheel.gameObject.transform.position = car.rootWheelBackPosition.transform.position;

		m_currentSpeed = car.speed*m_scriptTunerPopup.GetFloat("torque");


		m_eState = RGAME_STATE.SPLASH;

		m_cameraMain.backgroundColor = m_listColor[Random.Range(0,m_listColor.Count-1)];

		Singleton<OAudioMgr>.Instance.PlayBGM(m_audioAccelerate,true);
		Singleton<OAudioMgr>.Instance.PlayBGM2(m_audioOceans, true);

		ResetParallax();

		BackgroundChange();

		m_totalCoinsEarnedPerLevel = 0;
	}

	/// <summary>
	/// Applies the same frozen physics values that Reset uses to hold the body still.
	/// </summary>
	public void FreezeCar(){
		GetComponent<Rigidbody2D>().mass = 999999f;
		GetComponent<Rigidbody2D>().drag = 100000000;
		GetComponent<Rigidbody2D>().gravityScale = 0f;
	}

	/// <summary>
	/// Restarts every parallax layer so scrolling lines up with the reset car position.
	/// </summary>
	public void ResetParallax(){
		foreach(Parallaxer item in m_listParallax)
		{
			item.Reset();
		}
	}

	/// <summary>
	/// Stores the index, then sets that car's sprite and palette and hides the unlock notice. An
	/// index with no matching car is stored but changes nothing else.
	/// </summary>
	public void ChooseCar(int carIndex){

		m_currentCar = carIndex;
		OG.Datastore.db.lastCharacterIdSelected = m_currentCar;
		int i = 0;
		foreach(RCharacterCar car in m_listCar){
			if(i == m_currentCar){
				m_rendererCar.sprite = car.spriteCar;

				hasUnlocked = -1;

				BackgroundChange();

				m_objectNewUnlock.SetActive(false);
				return;
			}
			i++;
		}
	}

	/// <summary>
	/// Callback target for the delayed Reset calls.
	/// </summary>
	private void ResetRoutine(){
		this.Reset();
	}

	/// <summary>
	/// Press handler. In tutorial mode it swallows every button: play steps the phase from 0 to 2,
	/// then closes the tutorial and starts the game, while back steps the phase down. Menu buttons
	/// return early so they never start driving. Any remaining press outside INACTIVE and HOME sets
	/// direction if it is left or right, then accelerates.
	/// </summary>
	public void OnButtonDown(OButton button)
	{

			if(m_isTutorial){
				if(button.gameObject.name == "btn_play_tutorial"){
					if(m_isTutorial){
						TutorialAnimator tutAnim = m_objectAnimatedTutorialPopup.
							GetComponent<TutorialAnimator>();
						if(tutAnim.tutorialPhase < 2){
							tutAnim.tutorialPhase++;
							tutAnim.PlayTutorial();
						}
						else{
							m_objectAnimatedTutorialPopup.SetActive(false);
							StartGame();
							tutAnim.CancelAll();
							m_isTutorial = false;
						}
					}
				}
				else if(button.gameObject.name == "btn_play_tutorial_back"){
					if(m_isTutorial){
						TutorialAnimator tutAnim = m_objectAnimatedTutorialPopup.
							GetComponent<TutorialAnimator>();
						if(tutAnim.tutorialPhase <= 2){
							tutAnim.tutorialPhase--;
							tutAnim.PlayTutorial();
						}
					}
				}

				return;
			}


			if(button.gameObject.name == "btn_pause"){
				return;
			}

		if(button.gameObject.name == "btn_play_pause"){
			return;
		}

		if(button.gameObject.name == "btn_tuner"){
			return;
		}

		if(button.gameObject.name == "btn_shop"){
			return;
		}

		if(button.gameObject.name == "btn_play"){
			return;
		}
		if(button.gameObject.name == "btn_rate"){
			return;
		}


		if(m_eState == RGAME_STATE.INACTIVE)
			return;
		
		if(m_eState == RGAME_STATE.HOME){
			return;
		}

		if(button.gameObject.name == "btn_left"){
			// Left: clockwise air spin and a slow reverse wheel, with the brake icon lit.
			m_currentRotation = -450f; 
			m_currentDirection = -0.3f;
			m_rendererBrake.color = new Color(1, 1, 1, 0.6f);
			m_rendererAcc.color = new Color(1, 1, 1, 0.2f);
		}

		if(button.gameObject.name == "btn_right"){
			m_currentRotation = 600f; 
			m_currentDirection = 1f;

			m_rendererBrake.color = new Color(1, 1, 1, 0.2f); 
			m_rendererAcc.color = new Color(1, 1, 1, 0.6f);
		}

		Accelerate();

		// The first press after Reset swaps the frozen physics for drivable values.
		if(m_willDragZero){
			GetComponent<Rigidbody2D>().drag = 1;
			GetComponent<Rigidbody2D>().mass = 100;
			GetComponent<Rigidbody2D>().gravityScale = 0.6f;
		}
	}

	/// <summary>
	/// Gives the body the same drivable values used on the first press after Reset.
	/// </summary>
	public void DragZero(){
		GetComponent<Rigidbody2D>().drag = 1;
		GetComponent<Rigidbody2D>().mass = 100;
		GetComponent<Rigidbody2D>().gravityScale = 0.6f;
	}

	/// <summary>
	/// Increments m_numberTries so PlayButton skips the tutorial for the rest of the session; the
	/// stored count limits automatic tutorials to the first four.
	/// </summary>
	void EnableTutorial(){
		m_numberTries++;
		m_isTutorial = true;
		m_objectAnimatedTutorialPopup.GetComponent<TutorialAnimator>().tutorialPhase = 0;
		m_objectAnimatedTutorialPopup.SetActive(true);
		m_objectAnimatedTutorialPopup.GetComponent<TutorialAnimator>().PlayTutorial();

		OG.Datastore.db.tutorialCount++;
	}

	/// <summary>
	/// Release handler. Pause, resume, tuner and about buttons return early. Later buttons act only
	/// outside INACTIVE and HOME, and whatever reaches the end drops the car back to IDLE.
	/// </summary>
	public void OnButtonUp(OButton button)
	{

		if(button.gameObject.name == "btn_left"){
			m_rendererBrake.color = new Color(1, 1, 1, 0.2f);
			m_rendererAcc.color = new Color(1, 1, 1, 0.2f);
		}

		if(button.gameObject.name == "btn_right"){
			m_rendererBrake.color = new Color(1, 1, 1, 0.2f);
			m_rendererAcc.color = new Color(1, 1, 1, 0.2f);
		}

		if(button.gameObject.name == "btn_pause"){
			m_rootPause.SetActive(true);


			OAudioMgr.Instance.SetEnabledAll(false);

			// A zero time scale halts physics and scaled-time updates until a resume path restores
			// it.
			Time.timeScale = 0f;
			return;
		}


		if(button.gameObject.name == "btn_play_pause"){
		
			// Audio comes back only if the player had sound enabled before pausing.
			if(OG.Datastore.db.soundEnabled){
				OAudioMgr.Instance.SetEnabledAll(true);
			}
		
			m_rootPause.SetActive(false);

			Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed");
			return;
		}

		if(button.gameObject.name == "btn_tuner"){
			OGameMgr.Instance.ShowPopup("STunerPopup");
			return;
		}

		if(button.gameObject.name == "btn_shop"){
			return;
		}


		if(button.gameObject.name == "btn_tutorial_home"){
			TutorialButton();
			return;
		}

		if(button.gameObject.name == "btn_about"){
			m_rootAbout.SetActive(true);
			OG.EngineDmz.SettingScene_OnShow();
			HomeScene_OnHide();
			return;
		}

		if(button.gameObject.name == "btn_about_back"){
			OG.EngineDmz.SettingScene_OnClose();
			m_rootAbout.SetActive(false);
			HomeScene_OnShow();
			return;
		}


		// The toggles are matched by m_buttonId and read after they flip, storing the new state.
		if(button.m_buttonId == "btn_sfx"){
			Singleton<OAudioMgr>.Instance.SetEnabledAll(m_toggleSFX.m_isToggled);
			OG.Datastore.db.soundEnabled = m_toggleSFX.m_isToggled;
		}

		if(button.m_buttonId == "btn_sfx_results"){
			Singleton<OAudioMgr>.Instance.SetEnabledAll(m_toggleSFXResults.m_isToggled);
			OG.Datastore.db.soundEnabled = m_toggleSFXResults.m_isToggled;
		}

		if(button.gameObject.name == "btn_play"){
			this.PlayButton();
			return;
		}

		if(button.gameObject.name == "btn_rate"){
			Singleton<OGRateUs>.Instance.ShowNonincentRateUs();
		}


		if(button.gameObject.name == "btn_share"){
			string message = string.Format(OGConstantTech.OGNativeShareMessage, OG.Datastore.db.lastScore);
			Singleton<OGNativeShare>.Instance.TakeScreenshotAndShare(message, OGConstantTech.OGNativeShareUrl);
		}

		if(m_eState == RGAME_STATE.INACTIVE)
			return;
		
		if(m_eState == RGAME_STATE.HOME){
			return;
		}



		if(button.gameObject.name == "btn_retry"){

			this.Retry();

		}

		// SPLASH blocks a pending DieRoutine. The time scale is restored before the delayed reset
		// is scheduled, since pause may have left it at zero.
		if(button.gameObject.name == "btn_home"){
			m_scriptSplash.m_willRedirectHome = true;
			
			m_rootSplash.SetActive(true);
			
			m_eState = RGAME_STATE.SPLASH;
	
			Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed"); //Resuming the time is Here
			m_rootPause.SetActive(false);
			
			
			LeanTween.delayedCall(0.2f,ResetRoutine);
			
			Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
			
			m_rootOnScreenButtons.SetActive(false);
			
		}

		// Buys, selects and restarts; selection happens whether or not the purchase went through.
		if(button.gameObject.name == "btn_buy"){
			BuyCar(m_currentCarToBuyIndex);
			ChooseCar(m_currentCarToBuyIndex);

			this.Retry();
		}

		// Releasing a driving button ends acceleration here, so the car coasts.
		this.Idle();

	}

	/// <summary>
	/// Same steps as the about-back button, plus a sound.
	/// </summary>
	public void AboutBackButton(){
		OG.EngineDmz.SettingScene_OnClose();
		m_rootAbout.SetActive(false);
		HomeScene_OnShow();
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	public void ShopButton(){
		
		OGameMgr.Instance.ShowPopup("RShopPopup");
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	/// <summary>
	/// Same resume steps as the btn_play_pause release.
	/// </summary>
	public void PausePlayButton()
	{
		
		if(OG.Datastore.db.soundEnabled){
			OAudioMgr.Instance.SetEnabledAll(true);
		}
		
		m_rootPause.SetActive(false);
		
		Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed");

		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	/// <summary>
	/// Shows the tutorial on the first play of a session while fewer than four tutorials have been
	/// stored; otherwise it starts the game directly.
	/// </summary>
	public void PlayButton()
	{
		
		HomeScene_OnHide();

		if(m_numberTries == 0 && OG.Datastore.db.tutorialCount < 4){
			EnableTutorial();
		}
		else{
			StartGame();
		}
		
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	public void TutorialButton()
	{
		m_rootHome.SetActive(false);
		
		EnableTutorial();

		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	public void AboutButton()
	{
		m_rootAbout.SetActive(true);
		OG.EngineDmz.SettingScene_OnShow();
		HomeScene_OnHide();

		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
	}

	public void ShareButton(){
		string message = string.Format(OGConstantTech.OGNativeShareMessage, OG.Datastore.db.lastScore);
		Singleton<OGNativeShare>.Instance.TakeScreenshotAndShare(message, OGConstantTech.OGNativeShareUrl);
	}

	/// <summary>
	/// Same steps as the btn_home release: splash with the home redirect and a delayed Reset.
	/// </summary>
	public void HomeButton(){

		m_scriptSplash.m_willRedirectHome = true;
		
		m_rootSplash.SetActive(true);
		
		m_eState = RGAME_STATE.SPLASH;

		Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed"); //Resuming the time is Here
		m_rootPause.SetActive(false);
		
		
		LeanTween.delayedCall(0.2f,ResetRoutine);
		
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);
		
		m_rootOnScreenButtons.SetActive(false);
		
	}

	public void RetryButton(){

		this.Retry();
	}

	public void RateButton(){
		OG.RateUs.ShowNonincentRateUs();
	}

	public void RemoveAdButton(){
		
		Singleton<OGIap>.Instance.PurchaseProduct(OGConstant.IapRemoveAd, false);
	}

	public void RestorePurchaseButton(){
		
		Singleton<OGIap>.Instance.RestoreProduct(OGConstant.IapRemoveAd, false);
	}

	/// <summary>
	/// Like Home, but the splash is told not to redirect home and the driving buttons stay visible.
	/// </summary>
	void Retry(){


		m_scriptSplash.m_willRedirectHome = false;

		m_rootSplash.SetActive(true);
		m_eState = RGAME_STATE.SPLASH;
		LeanTween.delayedCall(0.2f,ResetRoutine);
						
		Singleton<OAudioMgr>.Instance.PlaySFX(m_audioShow,false);

		Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed"); //Resuming the game
		m_rootPause.SetActive(false);

		m_rootOnScreenButtons.SetActive(true);
	}


	/// <summary>
	/// Only cars with no score threshold are buyable, and only when TotalCoins covers the price;
	/// the price is recorded as the last and total coins spent.
	/// </summary>
	void BuyCar(int index){
		RCharacterCar car = RCharacter.instance.m_listCar[index];
		int currency = OG.Datastore.db.TotalCoins;
		if(currency >= car.price && car.score <= 0)
		{
			OG.Datastore.db.lastCoinsSpent = car.price;
			OG.Datastore.db.totalCoinsSpent+= OG.Datastore.db.lastCoinsSpent;
			car.unlocked = true;
			RCharacter.instance.m_currentCarPrice = 0;
			m_previousCurrency = 0;
		}
	}

	/// <summary>
	/// Escape closes the about screen first, otherwise it resumes from pause.
	/// </summary>
	public void OnKeycodeEscape(){
		if(m_rootAbout.activeSelf){
			OG.EngineDmz.SettingScene_OnClose();
			m_rootAbout.SetActive(false);
			HomeScene_OnShow();
		}
		else if(m_rootPause.activeSelf){
			if(OG.Datastore.db.soundEnabled){
				OAudioMgr.Instance.SetEnabledAll(true);
			}
			m_rootPause.SetActive(false);
			Time.timeScale = m_defaultTimescale*m_scriptTunerPopup.GetFloat("playspeed");


		}
	}

	/// <summary>
	/// On an app pause during play, the pause screen opens with audio off and time stopped;
	/// resuming is ignored here.
	/// </summary>
	public void OnScenePause(bool paused){
		if(paused == false)
			return;


		if(m_eState == RGAME_STATE.ACCELERATE ||
		   m_eState == RGAME_STATE.STOP ||
		   m_eState == RGAME_STATE.ONAIR ||
		   m_eState == RGAME_STATE.IDLE ||
		   m_eState == RGAME_STATE.START ){

			m_rootPause.SetActive(true);
			

			OAudioMgr.Instance.SetEnabledAll(false);

			Time.timeScale = 0f;
		}
	}


	/// <summary>
	/// Hitting an obstacle stops the rear wheel's spin; crash handling happens elsewhere.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (coll.gameObject.tag == "Obstacle") {
			m_rigidbodyWheel.angularVelocity = 0;

		}
		
	}

}
