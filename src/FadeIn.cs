/*
 * On each enable, resets the colour to the configured RGB at zero alpha, then tweens alpha to
 * targetValue over time seconds.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {

    public Color color;
    public float time = 1.0f;
    public float targetValue = 1.0f;

    void OnEnable () {
        // Without a SpriteRenderer, the renderer's material colour is set instead.
        if (gameObject.GetComponent<SpriteRenderer>()) {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 0.0f);
        }
        else {
            gameObject.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 0.0f);
        }
        LeanTween.alpha (gameObject, targetValue, time);
    }
	
    // Update is called once per frame
    void Update () {
	
    }
}
