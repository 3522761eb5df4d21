//==================================================================================
using UnityEngine;
using System;

#if UNITY_EDITOR
using UnityEditor;
#endif
//==================================================================================

public class Character : MonoBehaviour {

    //==================================================================================
    public static Character instance;
    //---
    //==================================================================================

    //==================================================================================
    public System.Collections.Generic.List<CCar> m_listCars;
    public CCar m_currentCarObject;
    public int m_currentCar = 0;
    public SpriteRenderer m_spriteRenderer;
    //---
    public OLabel m_labelScore;
    public OLabel m_labelBestScore;
    public OLabel m_labelCarBestScore;
    public OLabel m_labelCurrency;
    //---
    public CGAME_STATE m_eState = CGAME_STATE.IDLE;
    //---
    public AudioClip m_audioAccelerate;
    public AudioClip m_audioDie;
    public AudioClip m_audioBreak;
    public AudioClip m_audioBreakShort;
    public AudioClip m_audioCarHorn;
    public AudioClip m_audioScore;
    public AudioClip m_audioCurrency;
    public AudioClip m_audioNearMiss;
    //---
    public GameObject m_objectRootChar;
    public GameObject m_objectRetry;
    //---
    public Camera m_cameraGame;
    public CFollowCamera m_scriptFollowCamera;
    public CDimensionHandler m_scriptDimensionHandler;
    public CSFXHandler m_audioListDie;
    //---
    public GameObject m_objectRootCameraObject;
    public GameObject m_objectRootCameraTarget;
    //---
    public GameObject m_objectTitle;
    public GameObject m_objectBest;
    public GameObject m_objectTutorial;
    //---
    public GameObject m_objectCamera;
    //---
    public SpriteRenderer m_spriteLeft;
    public SpriteRenderer m_spriteRight;
    //---
    public Sprite m_spriteActive;
    public Sprite m_spriteInactive;
    //---
    public Color m_colorTutorial;
    public Color m_colorTutorialActive;
    public Color m_colorTutorialInactive;
    //---
    public OLabel m_objectNearMiss;
    public OLabel m_objectTopSpeed;
    //---
    bool m_isLeft = false;
    //---
    int m_currentScore = 0;
    int m_currentCoins = 0;
    //---
    float m_currentBreakValue = 0.0f;
    float m_currentSpeedValue = 0.0f;
    //---
    float DEFAULT_BREAK_VALUE = 10f;
    float DEFAULT_MAX_SPEED_VALUE = 8f;
    float DEFAULT_ACCELERATION_VALUE = 100f;
    float DEFAULT_HANDLING_VALUE = 20f;
    //---
    //==================================================================================

    //==================================================================================
    void Awake() {
        instance = this;
    } // Awake
    //----------------------------------------------------------------------------------
    // Use this for initialization
    void Start() {
        CarHorn();
        Reset();
    } // Start
    //----------------------------------------------------------------------------------
    // Update is called once per frame
    void Update() {
        float pitch = 1.0f;
        switch (m_eState) {
            case CGAME_STATE.ACCELERATE :
                if (m_isLeft == true) {
                    if (transform.localPosition.x < -1.5f) {
                        GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
                    }
                    else {
                        GetComponent<Rigidbody2D>().AddForce(new Vector3(-DEFAULT_HANDLING_VALUE * Time.deltaTime, 0, 0));
                    }
                }
                else {
                    if (transform.localPosition.x > 0.0f) {
                        GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
                    }
                    else {
                        GetComponent<Rigidbody2D>().AddForce(new Vector3(DEFAULT_HANDLING_VALUE * Time.deltaTime, 0, 0));
                    }
                } // right
                if (GetComponent<Rigidbody2D>().velocity.y < DEFAULT_MAX_SPEED_VALUE) {
                    GetComponent<Rigidbody2D>().AddForce(new Vector3(0, DEFAULT_ACCELERATION_VALUE * Time.deltaTime, 0));
                }

                m_currentBreakValue = 0.0f;
                GetComponent<Rigidbody2D>().drag = 0f;
                pitch = 1.0f + GetComponent<Rigidbody2D>().velocity.magnitude / 2.0f;
                if (pitch <= 1.0f) {
                    pitch = 1.0f;
                }
                OAudioMgr.Instance.SetSFXPitch(0, pitch);
            break;
            case CGAME_STATE.STOP :
                pitch = 1.0f + GetComponent<Rigidbody2D>().velocity.magnitude / 2.0f;
                if (pitch <= 1.0f) {
                    pitch = 1.0f;
                }
                OAudioMgr.Instance.SetSFXPitch(0, pitch);
                GetComponent<Rigidbody2D>().drag = m_currentBreakValue;
                if (m_currentBreakValue < 100.0f) {   
                    m_currentBreakValue += DEFAULT_BREAK_VALUE * Time.deltaTime;
                }
            break;
        }
        if (Vector3.Distance(transform.position, m_objectRootChar.transform.position) > m_currentScore) {
            Score();
        }
        int touch = OInputMgr.Instance.getTouchCount() - 1;
        if (Application.isEditor == false && touch < 0) {
            return;
        }
        if (Application.isEditor == false && Input.GetTouch(touch).phase != TouchPhase.Canceled || (Application.isEditor == true && Input.GetMouseButton(0)) || (Application.isEditor == false && Input.GetTouch(touch).phase == TouchPhase.Began || (Application.isEditor == true && Input.GetMouseButtonDown(0)))) {
            if (OInputMgr.Instance.getTouchPos(touch).x < 0) {
                if (m_isLeft == false) {
                    GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
                }
                m_isLeft = true;
                m_spriteLeft.sprite = m_spriteActive;
                m_spriteRight.sprite = m_spriteInactive;
                m_spriteLeft.color = m_colorTutorialActive;
                m_spriteRight.color = m_colorTutorialInactive;
            }
            else {
                if (m_isLeft == true) {
                    GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
                }
                m_isLeft = false;
                m_spriteLeft.sprite = m_spriteInactive;
                m_spriteRight.sprite = m_spriteActive;
                m_spriteLeft.color = m_colorTutorialInactive;
                m_spriteRight.color = m_colorTutorialActive;
            }
        }
        if ((Application.isEditor == false && Input.GetTouch(touch).phase == TouchPhase.Ended)
            || (Application.isEditor == true && Input.GetMouseButtonUp(0))
        ) {
            if (OInputMgr.Instance.getTouchCount() <= 1) {
                Break();
            }
        } // touch end
    } // Update
    //----------------------------------------------------------------------------------
    //==================================================================================

    //==================================================================================
    public void Score() {
        m_currentScore++;
        m_labelScore.UpdateLabel(string.Empty + m_currentScore + "m");
        m_labelScore.gameObject.SetActive(true);
        OAudioMgr.Instance.PlaySFX(m_audioScore, false);
    } // Score
    //----------------------------------------------------------------------------------
    public void AddCurrency() {
        m_currentCoins++;
        OG.Datastore.db.totalCoinsEarned++;
        m_labelCurrency.UpdateLabel(m_currentCoins + string.Empty);
        OAudioMgr.Instance.PlaySFX(m_audioCurrency, false);
    } // AddCurrency
    //----------------------------------------------------------------------------------
    public void Reset() {
        int i = 0;
        foreach (CCar item in m_listCars) {
            if (item.price <= 0) {
                item.unlocked = true;
                item.UnlockChar();
            }
            item.UpdateValues();
            i++;
        }
        transform.position = m_objectRootChar.transform.position;
        m_objectCamera.transform.position = new Vector3(transform.position.x, transform.position.y, -50.0f);
        OObjectMgr.Instance.ResetAll();
        CLevelManager.Instance.Reset();
        m_labelScore.gameObject.SetActive(false);
        m_objectNearMiss.gameObject.SetActive(false);
        m_objectTopSpeed.gameObject.SetActive(false);
        ChooseCar (m_currentCar);
        m_objectRetry.SetActive(false);
        m_objectTitle.SetActive(true);
        m_objectBest.SetActive(false);
        m_objectTutorial.SetActive(true);
        m_labelCarBestScore.gameObject.SetActive(false);
        m_spriteLeft.color = m_colorTutorial;
        m_spriteRight.color = m_colorTutorial;
        m_currentBreakValue = 0.0f;
        m_currentScore = 0;
        m_isLeft = false;
        m_currentCoins = OG.Datastore.db.TotalCoins;
        m_labelScore.UpdateLabel("0m");
        m_labelBestScore.UpdateLabel("BEST " + OG.Datastore.db.highscore);
        m_labelCurrency.UpdateLabel(OG.Datastore.db.TotalCoins + string.Empty);
        GetComponent<Rigidbody2D>().isKinematic = false;
        m_scriptFollowCamera.enabled = true;
        m_scriptDimensionHandler.collidedObject = null;
        OAudioMgr.Instance.PlayBGM(m_audioAccelerate, true);
        m_eState = CGAME_STATE.IDLE;
    } // Reset
    //----------------------------------------------------------------------------------
    public void ChooseCar (int index) {
        CCar _car = m_listCars[index];
        int i = 0;
        foreach(CCar item in m_listCars) {
            if (i != m_currentCar) {
                item.sprite.gameObject.SetActive (false);
            }
            else {
                item.sprite.gameObject.SetActive (true);
                m_currentCarObject = item;
            }
            i++;
        }
        DEFAULT_BREAK_VALUE = _car.breakDefault_Value + (_car.breakUp_Count * _car.breakUp_Magnitude);
        DEFAULT_MAX_SPEED_VALUE = _car.maxSpeedDefault_Value + (_car.maxSpdUp_Count * _car.maxSpdUp_Magnitude);
        DEFAULT_ACCELERATION_VALUE = _car.acceDefault_Value + (_car.acceUp_Count * _car.acceUp_Magnitude);
        DEFAULT_HANDLING_VALUE = _car.handlingDefault_Value + (_car.handlingUp_Count * _car.handlingUp_Magnitude);
    }
    //----------------------------------------------------------------------------------
    public void Accelerate() {
        if (m_eState == CGAME_STATE.DIE) {
            return;
        }
        Debug.LogError("Accelerate");
        m_objectTitle.SetActive(false);
        m_eState = CGAME_STATE.ACCELERATE;
    } // Accelerate
    //----------------------------------------------------------------------------------
    public void Break() {
        if (m_eState == CGAME_STATE.DIE || m_eState == CGAME_STATE.IDLE) {
            return;
        }
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, GetComponent<Rigidbody2D>().velocity.y, 0);
        if (GetComponent<Rigidbody2D>().velocity.y > 5) {
            OAudioMgr.Instance.PlaySFX(m_audioBreak, false);
        }
        else {
            OAudioMgr.Instance.PlaySFX(m_audioBreakShort, false);
        }
        m_spriteLeft.sprite = m_spriteInactive;
        m_spriteRight.sprite = m_spriteInactive;
        if (m_currentScore > 0) {
            m_spriteLeft.color = m_colorTutorialInactive;
            m_spriteRight.color = m_colorTutorialInactive;
        }
        m_eState = CGAME_STATE.STOP;
    } // Break
    //----------------------------------------------------------------------------------
    public void Die() {
        if (m_eState == CGAME_STATE.DIE) {
            return;
        }
        GetComponent<Rigidbody2D>().isKinematic = true;
        OAudioMgr.Instance.Stop(m_audioAccelerate);
        Bump();
        if (m_currentScore > OG.Datastore.db.highscore) {
            OG.Datastore.db.SetScore(m_currentScore);
            m_labelBestScore.UpdateLabel("BEST : " + m_currentScore);
        }
        else {
        }
        OCameraMgr.Instance.CameraShake(0.1f, 0.1f, m_cameraGame);
        m_scriptFollowCamera.enabled = false;
        m_objectTutorial.SetActive(false);
        LeanTween.delayedCall(0.5f, OhNoRoutine);
        LeanTween.delayedCall(1.5f, DieRoutine);
        m_eState = CGAME_STATE.DIE;
    } // Die
    //----------------------------------------------------------------------------------
    void OhNoRoutine() {
        m_audioListDie.PlaySFX();
    }
    //----------------------------------------------------------------------------------
    void DieRoutine() {
        OGameMgr.Instance.ShowPopup ("SResultsPopup");
        m_objectBest.SetActive(true);
        m_labelCarBestScore.gameObject.SetActive(true);
    }
    //----------------------------------------------------------------------------------
    public void Bump() {
        OAudioMgr.Instance.PlaySFX(m_audioDie, false);
    }
    //----------------------------------------------------------------------------------
    void CarHorn() {
        OAudioMgr.Instance.PlaySFX(m_audioCarHorn, false);
        LeanTween.delayedCall(UnityEngine.Random.Range(5.0f, 10.0f), CarHorn);
    }
    //----------------------------------------------------------------------------------
    public void OnButtonDown(OButton button) {
        Debug.LogError("Button Down");
        if (button.m_buttonId == "btn_game") {
            Accelerate();
        }
    }
    //----------------------------------------------------------------------------------
    public void NearMiss() {
        Debug.LogError("Near Miss Velocity : " + GetComponent<Rigidbody2D>().velocity.y);
        if (GetComponent<Rigidbody2D>().velocity.y < 1.0f) {
            return;
        }
        LeanTween.cancel(m_objectNearMiss.gameObject);
        AddCurrency();
        AddCurrency();
        OAudioMgr.Instance.PlaySFX(m_audioNearMiss, false);
        m_objectNearMiss.gameObject.SetActive(true);
        m_objectNearMiss.GetComponent<TextMesh>().color = new Color(1, 1, 1, 1);
        m_objectNearMiss.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        m_objectNearMiss.transform.localPosition = new Vector3(-2.07f, 0.0f, 0.0f);
        LeanTween.moveLocalY(m_objectNearMiss.gameObject, 2.0f, 1.0f);
        LeanTween.alpha(m_objectNearMiss.gameObject, 0.0f, 1.0f);
        Debug.LogError("Near Miss");
    }
    //----------------------------------------------------------------------------------
    public void OnButtonUp(OButton button) {
    }
    //----------------------------------------------------------------------------------
    void OnCollisionEnter2D(Collision2D coll) { 
        if (coll.gameObject.tag == "Obstacle") {
            coll.gameObject.GetComponent<CLevelIntersectionCar>().Die();
            Die();
        }
        if (coll.gameObject.tag == "ObstacleDie") {
            Die();
        }
    }
    //----------------------------------------------------------------------------------
    //==================================================================================

} // class Character
//==================================================================================
