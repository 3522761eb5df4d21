using UnityEngine;

/// <summary>
/// Plays a scripted demo by driving RCharacter and tinting the Acc/Brake sprites. Alpha 0.4 means
/// dimmed and 1 means pressed. Phases 0, 2 and 4 also set the hint text; phases 1, 3 and 5 only set
/// visuals.
/// </summary>
public class SimulatedTutorialAnimator : MonoBehaviour {
	/// <summary>
	/// Current step of the simulated tutorial.
	/// </summary>
	public int tutorialPhase;

	/// <summary>
	/// Label that shows the tutorial hint text.
	/// </summary>
	public OLabel m_labelTutorial;

	/// <summary>
	/// Sprite 'Acc' color value will be overwritten by this class.
	/// </summary>
	public SpriteRenderer m_rendererAcc;

	/// <summary>
	/// Sprite 'Brake' color value will be overwritten by this class.
	/// </summary>
	public SpriteRenderer m_rendererBrake;

	/// <summary>
	/// when the OG on-boarding tutorial is tinted or turned on, then this will show up. 
	/// </summary>
	public GameObject m_objectHand;

	/// <summary>
	/// when the OG on-boarding tutorial is tinted or turned on, then this will hide.
	/// </summary>
	public GameObject m_objectOnScreenButtons;

	/// <summary>
	/// while operating like a 'Play' button of tutorial-simulation.
	/// </summary>
	public GameObject m_objectPlayButton;

	/// <summary>
	/// The tutorial will repeat until somebody taps the call-to-action 'Play' button of this mini-game app.
	/// </summary>
	private bool m_isRepeat;

	// Use this for initialization
	void Start () {
		m_objectPlayButton.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Reset the onboard tutorial.
	/// </summary>
	public void Reset() {
		// Stops pending tweens and delayed calls on this object before the state is restored to
		// the first, non-repeating pass.
		LeanTween.cancel(gameObject);
		m_objectOnScreenButtons.SetActive(true);
		m_isRepeat = false;
		m_objectPlayButton.SetActive(false);
		tutorialPhase = 0;
	}

	/// <summary>
	/// Finally, this class will have to be triggered by LeanTween.
	/// </summary>
	public void PlayTutorial() {
		switch(tutorialPhase) {
		case 0: // at first, nothing will be revealed. Just explaining what's going to happen from now.
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			// The hand hint stays on only during the first pass; repeat passes never turn it on.
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			// Puts normal speed back, because phase 6 raises timeScale to 1.35 for repeat runs.
			Time.timeScale = 1;
			RCharacter.instance.DragZero ();
			LeanTween.delayedCall(gameObject, 0.4f, Accelerate);
			m_labelTutorial.UpdateLabel("hold to accelerate");
			break;
		case 1:
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			break;
		case 2:
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			RCharacter.instance.Idle();
			LeanTween.delayedCall(gameObject, 1.4f, Accelerate);
			m_labelTutorial.UpdateLabel("slide back to gain more speed");
			break;
		case 3:
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			break;
		case 4:
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			RCharacter.instance.Idle();
			LeanTween.delayedCall(gameObject, 1, Accelerate);
			m_labelTutorial.UpdateLabel("hold in midair to flip");
			break;
		case 5:
			m_rendererAcc.color = new Color (1, 1, 1, 1);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(true);
			}
			// The rotation is set before Accelerate so the flip starts from 350.
			RCharacter.instance.m_currentRotation = 350;
			RCharacter.instance.Accelerate();
			break;
		case 6:
			m_rendererAcc.color = new Color (1, 1, 1, 0.4f);
			m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
			if(m_isRepeat == false) {
				m_objectHand.SetActive(false);
			}
			// Loops the demo: timeScale becomes 1.35, the phase goes back to 0, and PlayTutorial
			// runs again after 0.65 s, until Reset is called. The Play button now shows and the
			// on-screen buttons hide.
			Time.timeScale = 1.35f;
			RCharacter.instance.Idle();
			RCharacter.instance.m_currentRotation = 0;
			tutorialPhase = 0;
			LeanTween.delayedCall(gameObject, 0.65f, PlayTutorial);
			m_objectPlayButton.SetActive(true);
			m_objectOnScreenButtons.SetActive(false);
			m_isRepeat = true;
			m_objectHand.SetActive(false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Start faking RCharacter controll.
	/// </summary>
	private void Accelerate() {
		// A delayed call can fire after the tutorial has ended; in that case it does nothing.
		if(RCharacter.instance.m_isTutorial == false) {
			return;
		}
		m_rendererAcc.color = new Color (1, 1, 1, 1);
		m_rendererBrake.color = new Color (1, 1, 1, 0.4f);
		if(m_isRepeat == false) {
			m_objectHand.SetActive(true);
		}
		RCharacter.instance.Accelerate();
		RCharacter.instance.DragZero();
	}
}
