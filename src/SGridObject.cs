/*
 * Animates one grid cell. It pops in with an elastic scale tween, shows one face child, shows a
 * check or wrong label, and can pulse in a loop. Every tween targets m_currentScale, which stays
 * zero until SetScale is called. Pulsate and PulsateRestart call each other through LeanTween
 * completion callbacks. LeanTween.cancel in Spawn or Reset ends that loop.
 */
using System.Collections.Generic;
using UnityEngine;

public class SGridObject : MonoBehaviour 
{
    // Nodes
    
    public SpriteRenderer main;
    public SpriteRenderer shadow;
    
    public OLabel check;
    public OLabel wrong;
    public GameObject m_objectHand;
    
    // Lists
    
    public List<GameObject> m_listFaces;
    
    // Variables
    
    float m_currentAlpha;
    
    /// <summary>
    /// Full size that every tween returns to; it is only set by SetScale.
    /// </summary>
    Vector3 m_currentScale;
    
    /// <summary>
    /// While this is true, Pulsate only records the request and does not start a tween.
    /// </summary>
    bool m_isSpawning;

    /// <summary>
    /// Set when a pulse is requested, so SpawnFinish can start it after a spawn.
    /// </summary>
    bool m_mustPulsate;
    
    void Start() 
    {
        check.gameObject.SetActive(false);
        wrong.gameObject.SetActive(false);
    }
    
    void Update()
    {
    }
    
    /// <summary>
    /// Turns on only the face at position index in m_listFaces and hides the rest. For four faces,
    /// ShowFace(2) shows the third, and an index outside the list hides them all.
    /// </summary>
    public void ShowFace(int index) 
    {
        int count = 0;
        foreach (GameObject item in m_listFaces) 
        {
            if (index == count)
            {
                item.SetActive(true);
            } 
            else 
            {
                item.SetActive(false);
            }
            
            count++;
        }
    }

    /// <summary>
    /// Cancels running tweens first, which also ends a pulse loop. It then grows the cell from a
    /// quarter of its size to full size over a random 0.5 to 0.8 s with an elastic overshoot. For a
    /// scale of (2,2,1) it starts at (0.5,0.5,1).
    /// </summary>
    public void Spawn() 
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        
        LeanTween.cancel(gameObject);
        
        transform.localScale = new Vector3(m_currentScale.x / 4, m_currentScale.y / 4, 1);

        LeanTween.scale(transform.gameObject, new Vector3(m_currentScale.x, m_currentScale.y, 1), Random.Range(0.5f, 0.8f))
        .setEase(LeanTweenType.easeOutElastic);
        
        m_isSpawning = false;
        
        m_objectHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Does the same pop-in as Spawn after a random delay of up to 0.2 s, with a fixed 0.5 s
    /// duration; it only runs when started as a coroutine.
    /// </summary>
    System.Collections.IEnumerator SpawnRoutine() 
    {
        yield return new WaitForSeconds(Random.Range(0, 0.2f));

        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        LeanTween.cancel(gameObject);

        transform.localScale = new Vector3(m_currentScale.x / 4, m_currentScale.y / 4, 1);

        LeanTween.scale(transform.gameObject, new Vector3(m_currentScale.x, m_currentScale.y, 1), 0.5f)
        .setEase(LeanTweenType.easeOutElastic);
        
        m_isSpawning = false;
        
        m_objectHand.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts a pulse that was requested during a spawn, beginning from full scale.
    /// </summary>
    void SpawnFinish() 
    {
        m_isSpawning = false;
        
        if(m_mustPulsate)
        {
            m_mustPulsate = false;
            
            transform.localScale = new Vector3(m_currentScale.x, m_currentScale.y, 1);
            Pulsate();
        }
    }
    
    public void Score() 
    {
        check.gameObject.SetActive(true);
        m_objectHand.gameObject.SetActive(false);
        
        ShowFace(2);
    }

    /// <summary>
    /// Does the same pop-in as Spawn but keeps any running tweens.
    /// </summary>
    public void Currency() 
    {
        ShowFace(2);

        transform.localScale = new Vector3(m_currentScale.x / 4, m_currentScale.y / 4, 1);

        LeanTween.scale(transform.gameObject, new Vector3(m_currentScale.x, m_currentScale.y, 1), Random.Range(0.5f, 0.8f))
        .setEase(LeanTweenType.easeOutElastic);
    }

    /// <summary>
    /// Shrinks the cell to zero; Reset brings the scale back.
    /// </summary>
    public void CurrencyOut() 
    {
        LeanTween.scale(transform.gameObject, Vector3.zero, Random.Range(0.6f, 0.8f))
        .setEase(LeanTweenType.easeInElastic);
    }

    public void Die() 
    {
        Pulsate();
    }
    
    public void WrongShape() 
    {
        wrong.gameObject.SetActive(true);
        
        ShowFace(3);
    }

    /// <summary>
    /// Grows the cell to 1.2 times its scale in 0.3 s. PulsateRestart then shrinks it back and
    /// calls Pulsate again.
    /// </summary>
    public void Pulsate() 
    {
        m_mustPulsate = true;
        
        if(m_isSpawning)
        {
            return;
        }
        
        LeanTween.scale(gameObject, m_currentScale * 1.2f, 0.3f)
        .setOnComplete(PulsateRestart)
        .setEase(LeanTweenType.easeOutCubic);
        
    }

    void PulsateRestart() 
    {
        LeanTween.scale(gameObject, m_currentScale, 0.3f)
        .setOnComplete(Pulsate)
        .setEase(LeanTweenType.easeInCubic);
    }
    
    /// <summary>
    /// Fades alpha to 1 in 0.2 s, then starts pulsing through Die.
    /// </summary>
    void DieRestart() 
    {
        LeanTween.alpha(gameObject, 1, 0.2f)
        .setOnComplete(Die);
    }
    
    public void SetScale(Vector3 scale) 
    {
        m_currentScale = scale;
    }
    
    public void Reset()
    {
        // Cancels tweens before anything else, so no completion callback can start another pulse
        // after the reset.
        LeanTween.cancel(gameObject);
        LeanTween.alpha(gameObject, 1, 0.01f);
        
        transform.localScale = new Vector3(m_currentScale.x, m_currentScale.y, 1);

        main.color = Color.white;
        
        m_objectHand.gameObject.SetActive(false);
        
        check.gameObject.SetActive(false);
        wrong.gameObject.SetActive(false);

        m_isSpawning = false;

        m_mustPulsate = false;
    }
}
