/*
 * Swings the object between -45 and 45 degrees about Z without end, each one-second eased tween
 * starting the opposite one when it completes.
 */
using UnityEngine;

public class TelbetorRotater : MonoBehaviour {

    void OnEnable () {
        // Clears any tween chain left from an earlier enable so loops do not stack.
        LeanTween.cancel (gameObject);
        RotateRight ();
    }
	// Update is called once per frame
    void Update () {
	
    }
    //----------------------------------------------------------------------------------
    void RotateRight () {
        LeanTween.rotateZ (gameObject, -45.0f, 1.0f).setEase (LeanTweenType.easeInCubic).setOnComplete (RotateLeft);
    }
    //----------------------------------------------------------------------------------
    void RotateLeft () {
        LeanTween.rotateZ (gameObject, 45.0f, 1.0f).setEase (LeanTweenType.easeInCubic).setOnComplete (RotateRight);
    }

}
