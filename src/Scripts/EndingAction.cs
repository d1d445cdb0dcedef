/*
 * Shows the farewell sprite on this Image and fades its alpha from 0 to full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EndingAction : MonoBehaviour {
    private Image itsImage;
    private void Start() {
        itsImage = GetComponent<Image>();
        itsImage.sprite = GameSpriteProvider0.GetBye();
        StartCoroutine(EndingSequence());
    }
    private IEnumerator EndingSequence() {
        float theAlpha = 0f;
        Color theColor = itsImage.color;
        while (theAlpha < 1f) {
            // Alpha rises by 4 per second, so the fade takes about 0.25 s, and Min keeps the last
            // step at 1.
            theAlpha += 4f * Time.deltaTime;
            theColor.a = Mathf.Min(theAlpha, 1f);
            itsImage.color = theColor;
            yield return null;
        }
    }
}
