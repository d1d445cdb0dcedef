/*
 * Fades this object's camera background from its current color to a target over a given time. Each
 * new call stops any running fade, and a time of 0 or less sets the color at once.
 */
using System.Collections;
using UnityEngine;
public class CameraBackgroundFader : MonoBehaviour {
    private Camera itsCamera;
    private void Awake() {
        itsCamera = GetComponent<Camera>();
    }
    public void FadeColor(Color theColor, float theTime) {
        StopAllCoroutines();
        if (theTime <= 0f) {
            itsCamera.backgroundColor = theColor;
        } else {
            StartCoroutine(FadeSequence(itsCamera.backgroundColor, theColor, theTime));
        }
    }
    private IEnumerator FadeSequence(Color theFrom, Color theTo, float theTime) {
        float theRate = 0f;
        while (theRate < 1f) {
            // theRate can pass 1 on the last step; Color.Lerp clamps it, so the fade ends exactly
            // on the target.
            theRate += Time.deltaTime / theTime;
            itsCamera.backgroundColor = Color.Lerp(theFrom, theTo, theRate);
            yield return null;
        }
    }
}
